/*
 * Describes an obstacle as a 3x3 grid in which a true AvoidGrid entry is a cell the player can
 * pass through. When a collider enters or leaves its trigger, the entering object receives
 * AvoidObject or AvoidObjectExit, which it checks against its own lane. For hints, the object
 * finds the nearest passable cell, walks unit moves toward it in the shuffled validMoves order,
 * and merges the path into one move per direction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DodgeObject : MonoBehaviour
{
	public Animation EventAnimation;
	public float AnimationTimeOffset;
	public Collider coll;

	DodgeAnimationTrigger DAT;

	/// <summary>
	/// Row-major with index row*3 + column, where row 0 is y = 1 and column 0 is x = -1, as mapped
	/// in getGrid.
	/// </summary>
	[SerializeField]
	public bool[] AvoidGrid = new bool[9];

	/// <summary>
	/// The four unit moves; their shuffled order decides which move wins a tie in ShortistPathFrom.
	/// </summary>
	Vector2[] validMoves = new Vector2[4];
	
	//This is a bad way of shuffling but hey, it works for now.
	public void ShuffleMoves() {
		//put validmoves in a new array until it's full.
		Vector2[] newV2s = new Vector2[4];
		// Each move goes into the first empty slot at or after a random index, wrapping around;
		// zero marks an empty slot, which works because no move is zero. For example, drawing 2
		// twice fills slot 2, then slot 3.
		for(int i = 0; i < 4; i++) {
			//take a random index and see if it has been filled yet
			int random = UnityEngine.Random.Range(0, 4);
			for(int j = 0; j < 4; j++) {
				if(newV2s[(random + j) % 4] == Vector2.zero) {
					newV2s[(random + j) % 4] = validMoves[i];
					break;
				}
			}
		}
		validMoves = newV2s;
	}

	void Awake(){
		validMoves[0] = new Vector2(1, 0);
		validMoves[1] = new Vector2(-1, 0);
		validMoves[2] = new Vector2(0, 1);
		validMoves[3] = new Vector2(0, -1);
		
		ShuffleMoves();

		DAT = GetComponent<DodgeAnimationTrigger>();
	}
	
	public void TriggerAnimation(float speed, float distance)
	{
		if(DAT != null)
		{
			DAT.TriggerAnimation(speed, distance);
		}
	}
	
	/// <summary>
	/// Finds the nearest true cell, with ties going to the first in x-then-y order, and reports
	/// whether it is more than one step away on either axis, as from (-1,0) to (1,0). With no true
	/// cell, the centre is used.
	/// </summary>
	public bool MoveRequiresMultiTouch(Vector2 pos) {
		//find the valid part closest to the position
		Vector2 closest = Vector3.zero;
		float distance = Mathf.Infinity;
		
		for(int x = -1; x < 2; x++) {
			for(int y = -1; y < 2; y++) {
				if(getGrid(new Vector2(x,y))) {
					Vector2 current = new Vector2(x,y);
					float newDistance = (current - pos).magnitude;
					if(newDistance < distance) {
						closest = current;
						distance = newDistance;
					}
				}
			}
		}
		
		closest -= pos;
		if(Mathf.Abs(closest.x) > 1 || Mathf.Abs(closest.y) > 1) {
			return true;
		}
		return false;
	}
	
	public List<Vector2> ShortistPathFrom(Vector2 pos) {
		List<Vector2> path = new List<Vector2>();
		
		//finds the closest position available;
		Vector2 closest = Vector3.zero;
		float distance = Mathf.Infinity;
		
		for(int x = -1; x < 2; x++) {
			for(int y = -1; y < 2; y++) {
				if(getGrid(new Vector2(x,y))) {
					Vector2 current = new Vector2(x,y);
					float newDistance = (current - pos).magnitude;
					if(newDistance < distance) {
						closest = current;
						distance = newDistance;
					}
				}
			}
		}
		
		// Greedy walk: each step takes the move that lands closest to the target. From (-1,1) to
		// (1,0) it first goes right (1.41 against 2), then right and down tie at 1 and the earlier
		// move in validMoves wins. pos needs whole-number coordinates for checker to reach closest
		// exactly.
		Vector2 checker = pos;
		
		//go towards the position
		while(checker != closest) {
			distance = Mathf.Infinity;
			
			int currentMove = -1;
			
			for(int i = 0; i < validMoves.Length; i++) {
				float newDistance = (checker + validMoves[i] - closest).magnitude;
				if(newDistance < distance) {
					currentMove = i;
					distance = newDistance;
				}
			}
			
			checker += validMoves[currentMove];
			path.Add(validMoves[currentMove]);
		}
		
		return path;
	}
	
	public void DisplayDirection(bool[] avoidGrid) {
		int indexSum = 0;
		
		int counter = 0;
		
		for (int i = 0; i < avoidGrid.Length; i++) {
			if(avoidGrid[i]) {
				indexSum = indexSum + i;
				counter = counter + 1;
			}
		}
	}
	//take the boolean array "avoidGrid" and look at the remaining true/ticks, this will determine if the grid requires multi swipe
	//The checks should add up to to the counter below, this will tell the player what direction they need to swipe in.
	Vector2 CalculateDirection(int counter, int booleanCounter){
		if(booleanCounter == 3) {
				switch(counter) {
					case 3: return new Vector2(0, 1);
					case 21: return new Vector2(0, -1);
					case 9: return new Vector2(-1, 0);
					case 15: return new Vector2(1, 0);
					default: break;
				}
		} 
	
		else if(booleanCounter == 6) {
				switch(counter) {
					case 15: return new Vector2(0, 1);
					case 33: return new Vector2(0, -1);
					case 21: return new Vector2(-1, 0);
					case 27: return new Vector2(1, 0);
					default: Debug.Log("Calculation did not meet criteria"); break;
				}
		} 

		else {
			Debug.LogError("The avoid grid boolean check does not match the requirements, please ensure the grid only has 3 or 6 true / ticks");
		}
		
		return Vector2.zero;
	}
/*
	0 | 1 | 2
	3 | 4 | 5
	6 | 7 | 8

	15	33
	3	21
	9	27
*/

	Quaternion DirToArrowRotation(Vector2 v) {
		if(Mathf.Sign(v.x) == 1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return Quaternion.Euler(0, 0, 90); }
		else if(Mathf.Sign(v.x) == -1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return Quaternion.Euler(0, 0, -90); }
		else if(Mathf.Sign(v.y) == -1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return Quaternion.Euler(0, 0, 0); }
		else if(Mathf.Sign(v.y) == 1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return Quaternion.Euler(0, 0, 180); }
		else { return Quaternion.identity; }
	}
	
	/// <summary>
	/// Mirrors the grid left to right by swapping the outer columns of each row, and the new array
	/// replaces AvoidGrid.
	/// </summary>
	public void SetReverse() {
		bool[] reverseMod = new bool[9];
		reverseMod[0] = AvoidGrid[2];
		reverseMod[2] = AvoidGrid[0];
		reverseMod[3] = AvoidGrid[5];
		reverseMod[5] = AvoidGrid[3];
		reverseMod[6] = AvoidGrid[8];
		reverseMod[8] = AvoidGrid[6];

		reverseMod[1] = AvoidGrid[1];
		reverseMod[4] = AvoidGrid[4];
		reverseMod[7] = AvoidGrid[7];
		
		AvoidGrid = reverseMod;
	}

	/// <summary>
	/// Moves sharing a normalized direction are summed, so (1,0),(0,-1),(1,0) becomes (2,0),(0,-1),
	/// and the result is then ordered right, left, down, up.
	/// </summary>
	public List<Vector2> GroupMoves(List<Vector2> Moves) {
		List<Vector2> grouped = new List<Vector2>();
		
		//group!!
		for(int i = 0; i < Moves.Count; i++) {
			bool matched = false;
			for(int j = 0; j < grouped.Count; j++) {
				if(grouped[j].normalized == Moves[i].normalized) {
					grouped[j] += Moves[i];
					matched = true;
				}
			}
			
			if(!matched) {
				grouped.Add(Moves[i]);
			}
		}
		
		//sort by direction
		grouped.Sort(ByVector2Rotation);
		
		return grouped;
	}
	
	public int ByVector2Rotation(Vector2 leftMost, Vector2 rightMost) {
		// Ranks run from 0 to 4, so the difference cannot overflow.
		return V2ToRotationInt(leftMost) - V2ToRotationInt(rightMost);
	}
	
	int V2ToRotationInt(Vector2 v) {
		if(Mathf.Sign(v.x) == 1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return 0; }
		else if(Mathf.Sign(v.x) == -1 && Mathf.Abs(v.x) > Mathf.Abs(v.y)) { return 1; }
		else if(Mathf.Sign(v.y) == -1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return 2; }
		else if(Mathf.Sign(v.y) == 1 && Mathf.Abs(v.y) > Mathf.Abs(v.x)) { return 3; }
		else { return 4; }
	}
	
	/// <summary>
	/// Maps x -1..1 and y 1..-1 to columns and rows 0..2, so (1,-1) gives column 2, row 2, index 8.
	/// Positions off the grid count as not passable.
	/// </summary>
	public bool getGrid(Vector2 pos) {
		int X_value = Mathf.RoundToInt(pos.x);
		int Y_value = Mathf.RoundToInt(pos.y);
		Y_value *= -1;
		X_value ++;
		Y_value ++;
		
		//Check that it doesn't go out of bounds
		if(X_value < 0 || X_value > 2 ||
		    Y_value < 0 || Y_value > 2) {
			return false;
		}
		
		return AvoidGrid[Y_value * 3 + X_value];
	}

	/// <summary>
	/// True means the player's cell is passable, which DemonControl treats as avoided.
	/// </summary>
	public bool CheckCollision(Vector2 pos) {
		return getGrid(pos);
	}

	/// <summary>
	/// With DontRequireReceiver, objects that have no AvoidObject method can enter without an
	/// error.
	/// </summary>
	void OnTriggerEnter(Collider other){
		coll = other;
		(other.GetComponent<Collider>()).gameObject.SendMessage("AvoidObject",this, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTriggerExit(Collider other) {
		(other.GetComponent<Collider>()).gameObject.SendMessage("AvoidObjectExit",this, SendMessageOptions.DontRequireReceiver);
	}
}
