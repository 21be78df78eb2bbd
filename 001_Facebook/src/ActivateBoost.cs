/*
 * Runs when a collider tagged Player enters. If the stored tutorial flag is 1, it starts the
 * queued boost and hands control back. In every case it then tells game state and the pause
 * manager that the player left the station.
 */
using UnityEngine;

public class ActivateBoost : MonoBehaviour
{
	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player")) {
			if (PlayerPrefsSecure.GetInt ("tutorial") == 1) {
				PowerUpManager.Instance.BeginBoost ();
				PlayerCart.inst.DM.overridedTutorial = false;
				PlayerCart.inst.DM.AllowControl ();
				Debug.Log ("ALLOW CONTROL");
			}

            GameState.Instance.TriggerExitedStation();

            PauseManager.Instance.ExitedStation();
		}
	}
}
