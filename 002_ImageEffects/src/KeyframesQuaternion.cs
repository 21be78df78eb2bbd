/*
 * Holds an ordered set of quaternion keyframes and splits them per component into Unity Keyframe
 * arrays, one call for each x, y, z or w index. Each component can then drive its own
 * AnimationCurve, such as those built by CurveAnimations.CreateRotationCurves.
 */
using System;
using UnityEngine;

[System.Serializable]
public class KeyframesQuaternion
{
	public KeyframeQuaternion[] keyframes;
	
	/// <summary>
	/// The single keyframe sits at time 0, because its time field keeps its default value.
	/// </summary>
	public KeyframesQuaternion(Quaternion initialQuaternion)
	{
		keyframes = new KeyframeQuaternion[1];
		keyframes[0] = new KeyframeQuaternion();
		keyframes[0].value = initialQuaternion;
	}
	
	/// <summary>
	/// Slots start out null. Each one must be filled through SetKeyframe before GetKeyframes or any
	/// getter reads it.
	/// </summary>
	public KeyframesQuaternion(int totalKeyframes)
	{
		keyframes = new KeyframeQuaternion[totalKeyframes];
	}
	
	/// <summary>
	/// quaternionComponent follows the Quaternion indexer: 0 is x, 1 is y, 2 is z and 3 is w, and
	/// any other index throws.
	/// </summary>
	public Keyframe[] GetKeyframes(int quaternionComponent)
	{
		Keyframe[] unityKeyframes = new Keyframe[keyframes.Length];
		
		for(int i = 0; i < keyframes.Length; i++)
		{
			unityKeyframes[i] = keyframes[i].ReturnComponentAsUnityKeyframe(quaternionComponent);
		}
		
		return unityKeyframes;
	}
	
	public KeyframeQuaternion GetKeyframe(int keyframeIndex){return keyframes[keyframeIndex];}
	
	public void SetKeyframe(int keyframeIndex, Quaternion inValue, float inTime)
	{
		keyframes[keyframeIndex] = new KeyframeQuaternion();
		keyframes[keyframeIndex].Set(inValue,inTime);
	}
	
	public float GetFirstTime(){return keyframes[0].time;}
	public float GetLastTime(){return keyframes[GetTotalKeyframes()-1].time;}
	public float GetKeyframeTime(int keyframeIndex){return keyframes[keyframeIndex].time;}
	
	public Quaternion GetFirstValue(){return keyframes[0].value;}
	public Quaternion GetLastValue(){return keyframes[GetTotalKeyframes()-1].value;}
	public Quaternion GetKeyframeValue(int keyframeIndex){return keyframes[keyframeIndex].value;}
	
	public int GetTotalKeyframes(){return keyframes.Length;}
}
