using UnityEngine;

public class RotateObject : MonoBehaviour {

    public float Speed = 15;
    public Vector3 Axis = Vector3.up;



	// Use this for initialization
	void Start ()
    {
        // Random starting angle keeps several spinners from turning in lockstep.
        transform.RotateAround(transform.position, Axis, Random.Range(0, 360));
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.RotateAround(transform.position, Axis, Speed * Time.deltaTime);
	
	}
    


}
