using UnityEngine;

/// <summary>
/// Sound effects mute flag, kept in PlayerPrefs so it survives restarts. GlobalSounds checks it
/// before playing.
/// </summary>
public static class SoundMute
{
	const string key = "SoundMuted";

	public static bool isMuted ()
	{
		return PlayerPrefs.GetInt (key, 0) == 1;
	}

	public static void UpdatedMuteState (bool muted)
	{
		PlayerPrefs.SetInt (key, muted ? 1 : 0);

		// Effects already playing are cut off too.
		if (muted && GlobalSounds.inst != null) {
			GlobalSounds.inst.StopSounds ();
		}
	}
}
