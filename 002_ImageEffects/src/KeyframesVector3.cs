/*
 * Holds an ordered set of Vector3 keyframes and turns one chosen axis into a Unity Keyframe array,
 * either as is, scaled or offset. Each axis can then feed its own AnimationCurve, such as the
 * position, scale or velocity curves that CurveAnimations builds. The getters read first, last or
 * indexed times and values from the same array.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KeyframesVector3
{
	public KeyframeVector3[] keyframes;

	/// <summary>
	/// Leaves keyframes null, so it must be assigned before any other member is used.
	/// </summary>
	public KeyframesVector3(){}
	
	public KeyframesVector3(Vector3 initialVector3)
	{
		keyframes = new KeyframeVector3[1];
		keyframes[0] = new KeyframeVector3();
		keyframes[0].value = initialVector3;
	}
	
	/// <summary>
	/// Every slot gets a zero keyframe at time 0, so SetKeyframe can update entries in place.
	/// </summary>
	public KeyframesVector3(int initialTotalKeyframes)
	{
		keyframes = new KeyframeVector3[initialTotalKeyframes];
		for(int i = 0; i < initialTotalKeyframes; i++){keyframes[i] = new KeyframeVector3();}
	}
	
	/// <summary>
	/// Keeps the caller's array itself, so later changes on either side are shared. GetAllKeyframes
	/// returns that same array.
	/// </summary>
	public KeyframesVector3(KeyframeVector3[] inKeyframes)
	{
		keyframes = inKeyframes;
	}
	
	public KeyframeVector3[] GetAllKeyframes(){return keyframes;}
	
	public Keyframe[] GetKeyframes(int Vector3Component)
	{
		Keyframe[] unityKeyframes = new Keyframe[keyframes.Length];
		
		for(int i = 0; i < keyframes.Length; i++)
		{
			unityKeyframes[i] = keyframes[i].ReturnComponentAsUnityKeyframe(Vector3Component);
		}
		
		return unityKeyframes;
	}
	
	/// <summary>
	/// Only values change: a component of 2 with a scale of 3 becomes 6 at the same time.
	/// </summary>
	public Keyframe[] GetKeyframesScaled(int Vector3Component,float scale)
	{
		Keyframe[] scaledKeyframes = new Keyframe[keyframes.Length];
		
		for(int i = 0; i < keyframes.Length; i++)
		{
			scaledKeyframes[i] = keyframes[i].ReturnComponentAsUnityKeyframe(Vector3Component);
			scaledKeyframes[i].value *= scale;
		}
		
		return scaledKeyframes;
	}
	
	/// <summary>
	/// Shifts values only: a component of 2 with a plusValue of -0.5 becomes 1.5.
	/// </summary>
	public Keyframe[] GetKeyframesPlusValue(int Vector3Component, float plusValue)
	{
		Keyframe[] plusValueKeyframes = new Keyframe[keyframes.Length];
		
		for(int i = 0; i < keyframes.Length; i++)
		{
			plusValueKeyframes[i] = keyframes[i].ReturnComponentAsUnityKeyframe(Vector3Component);
			plusValueKeyframes[i].value += plusValue;
		}
		
		return plusValueKeyframes;
	}
	
	/// <summary>
	/// Writes into the existing keyframe, so the slot must already hold one.
	/// </summary>
	public void SetKeyframe(int keyframeIndex, Vector3 keyframeValue, float keyframeTime)
	{
		keyframes[keyframeIndex].Set(keyframeValue,keyframeTime);
	}
	
	public KeyframeVector3 GetPublicKeyframe(int keyframeIndex){return keyframes[keyframeIndex];}
	
	/// <summary>
	/// The first and last getters need at least one keyframe, and an empty array throws.
	/// </summary>
	public float GetFirstTime(){return keyframes[0].time;}
	public float GetLastTime(){return keyframes[GetTotalKeyframes()-1].time;}
	public float GetKeyframeTime(int keyframeIndex){return keyframes[keyframeIndex].time;}
	/// <summary>
	/// Returns the absolute gap, so index order does not matter: times 1.5 and 4 give 2.5.
	/// </summary>
	public float GetKeyframeTimeDifference(int keyframeIndex1, int keyframeIndex2){return Mathf.Abs(GetKeyframeTime(keyframeIndex1) - GetKeyframeTime(keyframeIndex2));}

	public Vector3 GetKeyframeValue(int keyframeIndex){return keyframes[keyframeIndex].value;}
	public Vector3 GetFirstValue(){return keyframes[0].value;}
	public Vector3 GetLastValue(){return keyframes[GetTotalKeyframes()-1].value;}
		
	public int GetTotalKeyframes(){return keyframes.Length;}
}
