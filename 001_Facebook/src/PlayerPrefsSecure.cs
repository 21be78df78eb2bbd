using UnityEngine;

/// <summary>
/// Integer settings that guard progress (tutorial done, credits). Stored as plain PlayerPrefs
/// ints; a missing key reads 0.
/// </summary>
public static class PlayerPrefsSecure
{
	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt (key, 0);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}
}
