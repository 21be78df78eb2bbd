/*
 * Debug tool that moves a portal transform through on-screen buttons and shows its local position
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Adjuster : MonoBehaviour {
	public Transform Portal;
	public Text positionDebug;
	public int Magnitude;


	void Update(){
		positionDebug.text = Portal.localPosition.ToString ();
	}
	void OnGUI()
	{
		if (GUI.Button(new Rect(10, 70, 50, 50), "Left")) 
		{
			// Translate uses the portal's own axes, and "Fwd"/"Bwd" move along y while "Up"/"Down"
			// move along z.
			Portal.Translate(-Magnitude, 0, 0);
		}

		if (GUI.Button(new Rect(70, 70, 50, 50), "Down")) 
		{
			Portal.Translate(0, 0, -Magnitude);
		}

		if (GUI.Button(new Rect(130, 70, 50, 50), "Right")) 
		{
			Portal.Translate(Magnitude, 0, 0);
		}
		if (GUI.Button(new Rect(70, 10, 50, 50), "Up")) 
		{
			Portal.Translate(0, 0, Magnitude);
		}

		if (GUI.Button(new Rect(200, 10, 50, 50), "Fwd")) 
		{
			Portal.Translate(0, Magnitude, 0);
		}

		if (GUI.Button(new Rect(200, 70, 50, 50), "Bwd")) 
		{
			Portal.Translate(0, -Magnitude, 0);
		}

		if (GUI.Button(new Rect(10, 150, 50, 50), "Mag " + Magnitude)) 
		{
			// The step size cycles 1 to 10, so pressing at "Mag 10" gives 1.
			Magnitude +=1;
			if (Magnitude == 11){
				Magnitude = 1;
			}
		}
	}
}
