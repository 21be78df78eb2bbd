using UnityEngine;

public class ScreenPosition3D : MonoBehaviour {

	// Script to position a gameObject in the correct position given a certain camera
    public Camera cam;

	// screenPosition (0,0) is bottom left of the camerea (1,1) is the top right
	public Vector2 screenPosition;

	// the z position of the transform, how deep into the screen
	public float dispZPos = 1f;

    void Awake()
    {
        // The z value is the distance from the camera, so the object keeps the same screen spot at
        // any depth.
        transform.position = cam.ViewportToWorldPoint(new Vector3(screenPosition.x, screenPosition.y,
            dispZPos));
    }
}
