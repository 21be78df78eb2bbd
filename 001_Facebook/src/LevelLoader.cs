/*
 * Loads scene 1 in the background while a second coroutine shifts the loading renderer's texture
 * offset each frame by the load progress, read from async, which the first coroutine sets before
 * its first yield.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {

	public Renderer LoadingMaterial; 
	
	void Start () {
		StartCoroutine(LoadNextLevel());
		StartCoroutine(UpdateLoadingStats());
	}

    private AsyncOperation async;
	
	IEnumerator UpdateLoadingStats()
	{
		while (true)
		{
			yield return 0;		
			LoadingMaterial.material.SetTextureOffset("_MainTex", new Vector2(0, 1-(async.progress*5)));
		}
	}
	
	IEnumerator LoadNextLevel() {

        async = Application.LoadLevelAsync(1);
		yield return async;
		Debug.Log("LoadDone");
	}
}
