/*
 * Trigger that shows the current tutorial step when the player enters.
 */
using UnityEngine;

public class TutorialNotifier : MonoBehaviour
{

	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			TutorialManager.Instance.UpdateTutorial ();
		}
	}
}
