using UnityEngine;

/// <summary>
/// Spins this object about its own position around axis, at speed degrees a second, between
/// StartTransformManipulation and StopTransformManipulation.
/// </summary>
public class RotateAround : MonoBehaviour
{
	public Vector3 axis = Vector3.up;
	public float speed = 90f;

	private bool manipulating;

	void Update()
	{
		if(manipulating)
		{
			transform.RotateAround(transform.position, axis, speed * Time.deltaTime);
		}
	}

	public void StartTransformManipulation()
	{
		manipulating = true;
	}

	public void StopTransformManipulation()
	{
		manipulating = false;
	}
}
