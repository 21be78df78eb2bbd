/*
 * Loads a scene by build index behind a backdrop that fades from its lowest to its highest alpha
 * colour. This object's camera is enabled only when the asynchronous load begins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLevelLoader : MonoBehaviour {


    public static GameLevelLoader   inst;
	public MaterialColorTransition  mctBackdrop;

    void Awake()
    {
        inst = this;
        GetComponent<Camera>().enabled = false;
    }
    AsyncOperation async;
    public void LoadLevel(int buildIndex)
    {
		mctBackdrop.SnapToLowestAlphaColor();
		mctBackdrop.TransitionToHighestAlphaColor();
        StartCoroutine(LoadNextLevel(buildIndex));
    }

    IEnumerator LoadNextLevel(int buildIndex)
    {
		// Waits half a second of real time, which ignores Time.timeScale, before the camera is
		// enabled and the load starts.
		float start = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup < start + 0.5f)
		{
			yield return null;
		}
		GetComponent<Camera>().enabled = true;
        async = Application.LoadLevelAsync(buildIndex);
        yield return async;
    }
}
