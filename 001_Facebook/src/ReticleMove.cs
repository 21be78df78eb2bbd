/*
 * Moves a reticle endlessly between random screen points while spinning it, with a text label
 * trailing it that cycles through unicodeData every tenth of a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReticleMove : MonoBehaviour {

	public Text followText;
	private Vector3 randomPos;
	public float timeToScan =2;
	public string[] unicodeData;
	private float unicodeTime=0.1f;
	private int unicodeI = 0;
	private float unicodeInterval=0;

	void GenerateRandom(){
		// A 128-pixel margin keeps each target inside the screen edges.
		float randomX = Random.Range (128, Screen.width-128);
		float randomY = Random.Range (128, Screen.height-128);
		randomPos = new Vector3 (randomX, randomY, 0);
		// The onComplete callback calls GenerateRandom again, so the object keeps gliding from one
		// random point to the next.
		iTween.MoveTo (gameObject, iTween.Hash("position",randomPos,"time",timeToScan,"easeType","easeInOutQuad","onComplete","GenerateRandom"));

	}
	void Start () {
		GenerateRandom ();
	}

	void ChangeString(){
		unicodeI += 1;
		// Wraps to the start; the first string shown is at index 1, since the index is raised
		// before use.
		if (unicodeI > unicodeData.Length-1){
			unicodeI = 0;
		}
		followText.text = unicodeData [unicodeI];
	}
	void Update () {
		gameObject.transform.RotateAround (transform.position, Vector3.back, 90*Time.deltaTime);
		// The label sits 100 pixels right of and below the reticle.
		followText.transform.position = new Vector3 (gameObject.transform.position.x+100, gameObject.transform.position.y-100, 0);

		unicodeInterval = unicodeInterval + Time.deltaTime;

		if (unicodeInterval > unicodeTime){
			unicodeInterval = 0;
			ChangeString();
		}

	}
}
