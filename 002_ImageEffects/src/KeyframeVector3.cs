using UnityEngine;


//this is used in Advanced Event Timing and in Scripted Animation

[System.Serializable]
public class KeyframeVector3 : KeyframeWithComponents
{
	public Vector3 value;
	
	public KeyframeVector3()
	{
		// Starts at zero value and time 0 so an unset keyframe never holds stale data.
		Set(Vector3.zero, 0.0f);
	}
	
	public KeyframeVector3(Vector3 inValue, float inTime)
	{
		Set(inValue,inTime);
	}
	
    public void Set(Vector3 inValue, float inTime)
	{
		value = inValue;
		base.time = inTime;
	}
	
	//convert the Vector3 into a Keyframe type that can be read by curve generation functions
    public Keyframe ReturnComponentAsUnityKeyframe(int componentIndex)
	{
		// componentIndex follows Vector3 indexing, 0 to 2 for x, y, z; other values throw.
		return new Keyframe(time,value[componentIndex]);
	}
}
