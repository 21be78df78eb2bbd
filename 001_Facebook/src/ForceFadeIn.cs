/*
 * Trigger that matches colliders tagged Player and has an empty body for that case.
 */
using UnityEngine;

public class ForceFadeIn : MonoBehaviour
{
	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
		}
	}

}
