/*
 * Places this object depth units in front of the camera and scales it to 1% more than the
 * orthographic view's width and height.
 */
using UnityEngine;

public class PositionBackground : MonoBehaviour {

	public Camera cam;
	public float depth = 100;
	
	// Use this for initialization
	void Start () {
		transform.position = cam.transform.TransformPoint(new Vector3(0,0,depth));
		transform.localScale = new Vector3(cam.orthographicSize * 2 * cam.aspect * 1.01f, cam.orthographicSize * 2 * 1.01f, 0);

	}
}
