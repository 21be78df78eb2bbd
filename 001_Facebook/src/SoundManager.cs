/*
 * Singleton that plays menu and gameplay music on its own AudioSource and also controls a separate
 * player audio source. Start begins the menu track and subscribes to game state's pause and game
 * over events; pausing and game over both stop the global sounds. Muting disables the
 * AudioListener and the player source, and the new state is broadcast through game state.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager m_Instance = null;
	public static SoundManager Instance {
		get {
			return m_Instance;
		}
	}

	[SerializeField] AudioClip MenuAudio;
	[SerializeField] AudioClip GamePlayAudio;

	AudioSource audioSource;

	bool muted = false;

	public AudioListener audioListener;
	public AudioSource m_PlayerAudioSource;

	void Awake ()
	{
		m_Instance = this;

		audioSource = GetComponent<AudioSource> ();
	}

	void Start ()
	{
		audioSource.clip = MenuAudio;
		audioSource.Play ();

		GameState.Instance.Event_IsPaused += PausedEventTriggered;
		GameState.Instance.Event_GameOver += OverrideGlobalSoundManager;
	}

	public void PausedEventTriggered (bool isPaused)
	{
		if (!isPaused) {
			// Play restarts the player clip from the beginning rather than resuming it.
			m_PlayerAudioSource.Play ();
		} else {
			m_PlayerAudioSource.Stop ();

			OverrideGlobalSoundManager ();
		}
	}

	public void PlayMenuTrack ()
	{
		// While muted, track changes are skipped, so unmuting keeps whichever track was playing
		// before.
		if (!muted) {
			audioSource.Stop ();
			audioSource.clip = MenuAudio;
			audioSource.Play ();
		}
	}

	public void PlayGameplayTrack ()
	{
		if (!muted) {
			audioSource.Stop ();
			m_PlayerAudioSource.Stop ();

			audioSource.clip = GamePlayAudio;
			audioSource.Play ();
			m_PlayerAudioSource.Play ();
		}
	}

	public void ToggleMute ()
	{
		muted = !muted;
		// Disabling the listener silences all scene audio, not just this music.
		audioListener.enabled = !muted;
		m_PlayerAudioSource.enabled = !muted;

		GameState.Instance.TriggerEventIsMuted (muted);
	}

	public void Mute ()
	{
		muted = true;
		audioListener.enabled = !muted;
		m_PlayerAudioSource.enabled = !muted;

		GameState.Instance.TriggerEventIsMuted (true);
	}

	public void UnMute ()
	{
		muted = false;
		audioListener.enabled = !muted;
		m_PlayerAudioSource.enabled = !muted;

		GameState.Instance.TriggerEventIsMuted (false);
	}

	public bool IsMuted ()
	{
		return muted;
	}


	void OverrideGlobalSoundManager ()
	{
		GlobalSounds.inst.StopSounds ();
	}
}
