/*
 * Turns the first touch into one event when it ends. A fast enough movement becomes a swipe in its
 * dominant direction, and a slower one becomes Touched. Start positions and times are stored per
 * finger ID. The component starts disabled and does nothing until something enables it.
 */
using UnityEngine;

public class SwipeDetection : MonoBehaviour {

    public delegate void    Swipe();
    public event Swipe      SwipeLeft;
    public event Swipe      SwipeRight;
    public event Swipe      SwipeUp;
    public event Swipe      SwipeDown;
    public event Swipe      Touched;

    // max of 20 touches possible by this controller
    // access with finger id
    private Vector2[]       TouchStart = new Vector2[20];
    private float[]         TouchStartTime = new float[20];

    void    Awake()
    {
        enabled = false;
    }

    void    Update()
    {
        if(Input.touchCount>0)
        {
            // Only Input.touches[0] is read, so other fingers are ignored while the first one
            // stays down.
            if(Input.touches[0].phase == TouchPhase.Began)
            {
                TouchStart[Input.touches[0].fingerId] = Input.touches[0].position;
                TouchStartTime[Input.touches[0].fingerId] = Time.time;
            }
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                TriggerSwipeEvent(TouchStart[Input.touches[0].fingerId], Input.touches[0].position, Time.time - TouchStartTime[Input.touches[0].fingerId]);
            }
        }
    }

    void TriggerSwipeEvent(Vector2 start, Vector2 end, float time)
    {
        // Speed is the pixel distance divided by the seconds held, compared with 5% of the screen
        // width per second. On a 1000-pixel-wide screen, a 200-pixel drag must take under 4
        // seconds to count as a swipe.
        if ((start - end).magnitude / time > Screen.width * 0.05f)
        {
            // start - end is the reverse of the motion, so a positive x means the finger moved
            // left and a negative y means it moved up.
            if (Mathf.Sign((start - end).x) == 1 && Mathf.Abs((start - end).x) > Mathf.Abs((start - end).y))
            {
                SwipeLeft();
                return;
            }
            if (Mathf.Sign((start - end).x) == -1 && Mathf.Abs((start - end).x) > Mathf.Abs((start - end).y))
            {
                SwipeRight();
                return;
            }
            if (Mathf.Sign((start - end).y) == -1 && Mathf.Abs((start - end).y) > Mathf.Abs((start - end).x))
            {
                SwipeUp();
                return;
            }
            // On an exact diagonal, where |x| equals |y|, no branch matches and no event is
            // raised.
            if (Mathf.Sign((start - end).y) == 1 && Mathf.Abs((start - end).y) > Mathf.Abs((start - end).x))
            {
                SwipeDown();
                return;
            }
        }
        else
        {
            Touched();
        }
    }
}
