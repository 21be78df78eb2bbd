using UnityEngine;

/// <summary>
/// Music mute flag, kept in PlayerPrefs; each change is passed on to the SoundManager.
/// </summary>
public static class MusicMute
{
	const string key = "MusicMuted";

	public static bool isMuted ()
	{
		return PlayerPrefs.GetInt (key, 0) == 1;
	}

	public static void UpdatedMusicState (bool muted)
	{
		PlayerPrefs.SetInt (key, muted ? 1 : 0);

		if (SoundManager.Instance != null) {
			if (muted) {
				SoundManager.Instance.Mute ();
			} else {
				SoundManager.Instance.UnMute ();
			}
		}
	}
}
