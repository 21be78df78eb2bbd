/*
 * Singleton that, on Begin, moves this object to 0.6 units below its local origin and then slides
 * it back up to the origin.
 */
using UnityEngine;
using System.Collections;

public class PlayerIntro : MonoBehaviour
{

	static PlayerIntro m_Instance = null;
	public static PlayerIntro Instance {
		get {
			return m_Instance;
		}
	}

	void Awake ()
	{
		m_Instance = this;
	}

	public void Begin ()
	{
		StopAllCoroutines ();
		StartCoroutine (ProcessIntro ());
	}

	IEnumerator ProcessIntro ()
	{
		transform.localPosition = new Vector3 (0, -0.6f, 0f);
		while (true) {
			// Closes a deltaTime fraction of the gap each frame, so at 60 fps the 0.6 gap drops
			// under 0.05 after about 2.5 seconds, when the object snaps to the origin.
			transform.localPosition = Vector3.Lerp (transform.localPosition, Vector3.zero, 1f * Time.deltaTime);
			if (Vector3.Distance (transform.localPosition, Vector3.zero) < 0.05f) {
				transform.localPosition = Vector3.zero;
				break;
			}
			yield return null;
		}

	}
}
