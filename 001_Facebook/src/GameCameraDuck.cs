/*
 * Singleton that eases the game camera's vertical offset down to 0 when a zone is entered and back
 * to 0.72 when it is left. Each notification first stops any running lerp, so entering and leaving
 * never fight over the offset.
 */
using UnityEngine;
using System.Collections;

public class GameCameraDuck : MonoBehaviour
{

	static GameCameraDuck m_Instance = null;
	public static GameCameraDuck Instance {
		get {
			return m_Instance;
		}
	}

	float m_Timer = 0;
	float m_OriginalYPos = 0.72f;

	float m_Speed = 2f;


	void Awake ()
	{
		m_Instance = this;

		m_OriginalYPos = 0.72f;
	}

	public void NotifierEnter ()
	{
		StopAllCoroutines ();
		StartCoroutine (LerpToTarget (0));
	}

	public void NotifierExit ()
	{
		StopAllCoroutines ();
		StartCoroutine (LerpToTarget (m_OriginalYPos));
	}

	IEnumerator LerpToTarget (float target)
	{
		while (true) {
			GameCamera.inst.CamOffsetY = Mathf.Lerp (GameCamera.inst.CamOffsetY, target, Time.deltaTime * m_Speed);

			// Only the return trip ends: once the offset passes 0.7, it snaps to 0.72. The
			// lowering loop runs until it is replaced.
			if (GameCamera.inst.CamOffsetY > 0.7f && target == m_OriginalYPos) {	
				GameCamera.inst.CamOffsetY = m_OriginalYPos;
				break;
			}

			yield return null;
		}
	}
}
