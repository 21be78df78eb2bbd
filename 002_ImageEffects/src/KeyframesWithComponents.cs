/*
 * Holds keyframes of any component type behind virtual getters that read times from the shared
 * array. GetKeyframes returns an empty array here. Each SetKeyframe overload casts the array to
 * its concrete type before replacing a slot.
 */
using UnityEngine;

[System.Serializable]
public class KeyframesWithComponents
{
	public KeyframeWithComponents[] keyframes;
	
	public virtual Keyframe[] GetKeyframes(int keyframeComponent){return new Keyframe[0];}
	public virtual KeyframeWithComponents GetKeyframe(int keyframeIndex){return keyframes[keyframeIndex];}

	public virtual float GetFirstTime(){return keyframes[0].time;}
	public virtual float GetLastTime(){return keyframes[keyframes.Length-1].time;}
	public virtual float GetKeyframeTime(int keyframeIndex){return keyframes[keyframeIndex].time;}
	
	public virtual int GetTotalKeyframes(){return keyframes.Length;}
	

	
	/// <summary>
	/// The as cast gives null unless the array really is a KeyframeQuaternion[], and indexing it
	/// then throws.
	/// </summary>
	public virtual void SetKeyframe(int keyframeIndex, Quaternion inValue, float inTime)
	{
		//egregious hack, but valid
		(keyframes as KeyframeQuaternion[])[keyframeIndex] = new KeyframeQuaternion();
		(keyframes as KeyframeQuaternion[])[keyframeIndex].Set(inValue,inTime);
	}

	/// <summary>
	/// The same rule applies: this only works when keyframes was created as a KeyframeVector3[].
	/// </summary>
	public virtual void SetKeyframe(int keyframeIndex, Vector3 inValue, float inTime)
	{
		//ugly!
		(keyframes as KeyframeVector3[])[keyframeIndex] = new KeyframeVector3();
		(keyframes as KeyframeVector3[])[keyframeIndex].Set(inValue,inTime);
	}
	
	
}
