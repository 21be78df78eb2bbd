/*
 * Shows a finger-swipe demonstration for a move. The HUD is rotated to the move's dominant
 * direction. A move longer than 1 shows both double-finger animations and marks the multi-touch
 * tutorial finished, while a shorter move shows the single animation. All three animations start
 * hidden.
 */
using UnityEngine;

public class TutoralHud : MonoBehaviour {

    public static TutoralHud    inst;
    public FingerSwipeAnimation Double1;
    public FingerSwipeAnimation Double2;
    public FingerSwipeAnimation Single;

	// Use this for initialization
	void Awake () {
        inst = this;
        HideAll();
    }

    public void DemonstrateMove(Vector2 move)
    {
        transform.rotation = DirToArrowRotation(move);
        // A unit move such as (1,0) counts as single, while (2,0) counts as double.
        if (move.magnitude > 1)
        {
            GameDifficulty.inst.MultiTouchTutoralFinished();
            Double1.SetState(true);
            Double2.SetState(true);
            Single.SetState(false); 
        }
        else
        {
            Double1.SetState(false);
            Double2.SetState(false);
            Single.SetState(true);
        }
    }

    public void HideAll()
    {
        Double1.SetState(false);
        Double2.SetState(false);
        Single.SetState(false);
    }

    public Quaternion DirToArrowRotation(Vector2 v)
    {
        // Right gives 90 degrees about z, left -90, down 0 and up 180. An exact diagonal or a zero
        // vector returns identity.
        if (Mathf.Sign(v.x) == 1 && Mathf.Abs(v.x) > Mathf.Abs(v.y))
        {
            return Quaternion.Euler(0, 0, 90);
        }
        if (Mathf.Sign(v.x) == -1 && Mathf.Abs(v.x) > Mathf.Abs(v.y))
        {
            return Quaternion.Euler(0, 0, -90);
        }
        if (Mathf.Sign(v.y) == -1 && Mathf.Abs(v.y) > Mathf.Abs(v.x))
        {
            return Quaternion.Euler(0, 0, 0);
        }
        if (Mathf.Sign(v.y) == 1 && Mathf.Abs(v.y) > Mathf.Abs(v.x))
        {
            return Quaternion.Euler(0, 0, 180);
        }
        return Quaternion.identity;
    }
}
