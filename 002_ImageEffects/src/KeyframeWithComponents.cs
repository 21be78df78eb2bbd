using UnityEngine;

//this class is used by the KeyframeQuaternion and KeyframeVector3 classes
//it is for managing generic Keyframes to use with curves

public abstract class KeyframeWithComponents
{
	/// <summary>
	/// Keyframe time in the units the curves are evaluated in.
	/// </summary>
	public float time;
}
