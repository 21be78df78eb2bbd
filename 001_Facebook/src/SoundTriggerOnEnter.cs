/*
 * Plays a portal enter or exit clip when the player crosses this trigger, using one AudioSource
 * for both clips. It follows the mute event from game state: muting pauses the current clip and
 * blocks new clips until sound is unmuted.
 */
using UnityEngine;


public class SoundTriggerOnEnter : MonoBehaviour
{
	[SerializeField] AudioSource m_AudioSource;
	[SerializeField] AudioClip m_PortalEnter;
	[SerializeField] AudioClip m_PortalExit;

	bool m_Muted = false;

	void Start ()
	{
		// Falls back to the AudioSource on this object when none was assigned.
		if (m_AudioSource == null) {
			m_AudioSource = GetComponent<AudioSource> ();
		}

		GameState.Instance.Event_IsMuted += ControlMute;
	}

	void ControlMute (bool isMuted)
	{
		if (!isMuted) {
			m_AudioSource.UnPause ();
			m_Muted = false;
		} else {
			m_AudioSource.Pause ();
			m_Muted = true;
		}
	}

	void OnTriggerEnter (Collider coll)
	{
		if (coll.CompareTag ("Player") && m_PortalEnter != null && !m_Muted) {
			m_AudioSource.Stop ();
			m_AudioSource.clip = m_PortalEnter;
			m_AudioSource.Play ();
		}
	}

	void OnTriggerExit (Collider coll)
	{
		if (coll.CompareTag ("Player") && m_PortalExit != null && !m_Muted) {
			m_AudioSource.Stop ();
			m_AudioSource.clip = m_PortalExit;
			m_AudioSource.Play ();
		}
	}
}
