/*
 * Trigger zone that notifies the GameCameraDuck singleton when the player enters and leaves, so
 * the camera lowers inside the zone.
 */
using UnityEngine;

public class ForceLowerCamera : MonoBehaviour
{

	float m_OriginalYPos = 0f;
	float m_Timer = 0;

	float m_Speed = 2f;

	void Awake ()
	{
		m_OriginalYPos = 0.72f;
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			GameCameraDuck.Instance.NotifierEnter ();
		}
	}

	void OnTriggerExit (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			GameCameraDuck.Instance.NotifierExit ();
		}
	}
}
