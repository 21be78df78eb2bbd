/*
 * Forces landscape on load and draws a back button that restores portrait and loads scene 0.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	private float sWidth;
	private float sHeight;
	private Rect button;
	public Texture btnTexture;

	void Awake() {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// The button is a tenth of the screen in each dimension.
		sWidth = Screen.width/10;
		sHeight = Screen.height/10;
		button= new Rect(20,20,sWidth,sHeight);
	}

	void OnGUI() {
		if(GUI.Button(button, btnTexture, GUIStyle.none)) {
			Screen.orientation = ScreenOrientation.Portrait;
			Application.LoadLevel(0);
		}   
	}
}
