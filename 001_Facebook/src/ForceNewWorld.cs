/*
 * Trigger that asks the track manager to enter a new world when the player arrives.
 */
using UnityEngine;

public class ForceNewWorld : MonoBehaviour
{
	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			TrackManagement.Instance.EnterNewWorld ();
		}
	}
}
