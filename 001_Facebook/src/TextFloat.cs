/*
 * Attaches this text to the main camera and destroys it after liveTime seconds. Until then it
 * rises at speed units per second along its own up axis and keeps facing away from the camera.
 */
using UnityEngine;

public class TextFloat : MonoBehaviour {

    public float speed = 1;
    public float liveTime = 5f;

	void Start () {
        Destroy(gameObject, liveTime);
        transform.parent = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(0, Time.deltaTime * speed, 0);
        if (Camera.main != null)
        {
            transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position, Camera.main.transform.up);
        }
	}
}
