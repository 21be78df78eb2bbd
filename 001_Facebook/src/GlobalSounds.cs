using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton that plays the game's one-shot sound effects by name, through a small set of
/// AudioSources used in turn. Nothing plays while SoundMute is on.
/// </summary>
public class GlobalSounds : MonoBehaviour
{
	[System.Serializable]
	public class NamedSound
	{
		public string name;
		public AudioClip clip;
	}

	public static GlobalSounds inst;

	public NamedSound[] sounds = new NamedSound[0];
	public AudioSource[] sources = new AudioSource[0];
	// Sources made in Awake when none are assigned.
	public int sourceCount = 4;

	int nextSource = 0;

	void Awake ()
	{
		inst = this;

		if (sources.Length == 0) {
			sources = new AudioSource[sourceCount];
			for (int i = 0; i < sourceCount; i++) {
				sources [i] = gameObject.AddComponent<AudioSource> ();
				sources [i].playOnAwake = false;
			}
		}
	}

	public void PlaySound (string name, float delay)
	{
		if (SoundMute.isMuted ()) {
			return;
		}

		AudioClip clip = FindClip (name);
		if (clip == null) {
			Debug.LogWarning ("GlobalSounds: no clip for sound " + name);
			return;
		}

		StartCoroutine (PlayAfter (clip, delay));
	}

	/// <summary>
	/// Stops every source and drops the sounds still waiting out their delay.
	/// </summary>
	public void StopSounds ()
	{
		StopAllCoroutines ();
		foreach (AudioSource source in sources) {
			source.Stop ();
		}
	}

	AudioClip FindClip (string name)
	{
		foreach (NamedSound sound in sounds) {
			if (sound.name == name) {
				return sound.clip;
			}
		}
		return null;
	}

	IEnumerator PlayAfter (AudioClip clip, float delay)
	{
		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}

		if (sources.Length == 0) {
			yield break;
		}

		// The oldest source is reused, so a burst of sounds cuts off the earliest first.
		AudioSource source = sources [nextSource];
		nextSource = (nextSource + 1) % sources.Length;
		source.Stop ();
		source.clip = clip;
		source.Play ();
	}
}
