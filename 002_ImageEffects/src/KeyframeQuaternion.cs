using UnityEngine;

//this is used for Event timing and scripted animation

[System.Serializable]
public class KeyframeQuaternion : KeyframeWithComponents
{
	public Quaternion value;
	
	
    public void Set(Quaternion inValue, float inTime)
	{
		value = inValue;
		base.time = inTime;
	}
	
	//converts the quaternion into a keyframe that is readable by curves that create animation curves
    public Keyframe ReturnComponentAsUnityKeyframe(int componentIndex)
	{
		// componentIndex follows Quaternion indexing, 0 to 3 for x, y, z, w; other values throw.
		return new Keyframe(time,value[componentIndex]);
	}
}
