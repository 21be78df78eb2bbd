/*
 * Shows swipe-hint arrows toward a passable cell of a dodge object. DisplayHint gets a path from
 * the DodgeObject, merges it by direction and spawns one arrow per merged move, then Update pulses
 * their scale once and disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DodgeHintHud : MonoBehaviour {
	
	public static DodgeHintHud inst;
	public Transform ArrowTransform;
	public Transform ArrowTransformDouble;
	public AnimationCurve ChangePulse;
	public TutoralHud TH;
	public GameDifficulty GD;

	private Transform[] CurrentDisplayArrows = new Transform[0];
	private float progress = 0f;

	void Awake(){
		inst = this;
		this.enabled = true;
	}

	void PulseArrows() {
		this.enabled = true;
		progress = 0f;
	}
	
	/// <summary>
	/// Progress gains 2 per second, so the pulse lasts half a second; TimescaleIndependent's delta
	/// is used when it exists.
	/// </summary>
	public void Update() {
		if(TimescaleIndependent.inst != null)
		{
			progress += (TimescaleIndependent.inst.deltaTime * 2f);
		}
		else
		{
			progress += (Time.deltaTime * 2f);
		}
		
		foreach(Transform t in CurrentDisplayArrows) {
			t.localScale = ArrowTransform.localScale * ChangePulse.Evaluate(progress);
		}
		
		if (progress >= 1f) {
			this.enabled = false;
		}
	}
	
	public bool DisplayHint(Vector2 pos, DodgeObject DO) {
		Debug.LogError("TEST");
		List<Vector2> Route = DO.ShortistPathFrom(pos);
		
		DisplayArrows(DO.GroupMoves(Route));
		
		// An empty route means the player already sits on a passable cell, so the tutorial display
		// is hidden, and DisplayArrows has still cleared the old arrows.
		if (Route.Count > 0) {
			return true;
		}

		TH.HideAll();
		
		return false;
	}
	
	public void ClearHint() {
		foreach(Transform t in CurrentDisplayArrows) {
			Destroy(t.gameObject);
		}
		
		CurrentDisplayArrows = new Transform[0];
	}
	
	public void DisplayArrows(List<Vector2> groupedMoves) {
		foreach(Transform t in CurrentDisplayArrows) {
			Destroy(t.gameObject);
		}
		
		// Arrows sit 1.7 widths apart starting at -(n-1) widths, so three arrows of width 1 land
		// at x -2, -0.3 and 1.4.
		float StartPositionOffset = (groupedMoves.Count-1) * ArrowTransform.localScale.x;
		
		CurrentDisplayArrows = new Transform[groupedMoves.Count];
		
		for(int i = 0;  i < groupedMoves.Count; i++) {
			//set gameobject between ArrowTransform or ArrowTransformDouble
			if(groupedMoves[i].magnitude > 1) {
				// A merged move longer than one cell gets the double arrow.
				CurrentDisplayArrows[i] = Instantiate(ArrowTransformDouble, Vector3.zero, Quaternion.identity);
			}
			else {
				CurrentDisplayArrows[i] = Instantiate(ArrowTransform, Vector3.zero, Quaternion.identity);
			}
			
			CurrentDisplayArrows[i].parent = transform.parent;
			CurrentDisplayArrows[i].localPosition = new Vector3(-StartPositionOffset + (i * ArrowTransform.localScale.x * 1.7f ), 2, 30);
			CurrentDisplayArrows[i].localRotation = DirToArrowRotation(groupedMoves[i]);
		}

		Debug.Log("hello");

		if(groupedMoves.Count > 0) {
			TH.DemonstrateMove(groupedMoves[0]);
		}
		
		PulseArrows();
	}
	
	/// <summary>
	/// Right maps to 90 degrees, left to -90, down to 0 and up to 180; equal-sized diagonals and
	/// zero get no rotation.
	/// </summary>
	public Quaternion DirToArrowRotation(Vector2 v) {
		if(Mathf.Sign(v.x) == 1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return Quaternion.Euler(0, 0, 90); }
		else if(Mathf.Sign(v.x) == -1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return Quaternion.Euler(0, 0, -90); }
		else if(Mathf.Sign(v.y) == -1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return Quaternion.Euler(0, 0, 0); }
		else if(Mathf.Sign(v.y) == 1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return Quaternion.Euler(0, 0, 180); }
		else { return Quaternion.identity; }
	}
}
