/*
 * Raises Clicked and plays a click sound when a touch, or a left mouse press, both begins and ends
 * over this object's collider as seen through ViewCamera. Hits are tested by raycasting only
 * against this object's own layer. All input is ignored while the camera is disabled, and the
 * mouse is read only when no touches are present.
 */
using UnityEngine;

public class PlaneButton : MonoBehaviour {

    public Camera ViewCamera;
    public delegate void SimpleEvent();
    public event SimpleEvent Clicked;
    private LayerMask layer;
    private RaycastHit hit;
    /// <summary>
    /// Holds fingerId + 1 for a touch that pressed the button, 0 for the mouse and -1 for none, so
    /// finger 0 and the mouse stay distinct.
    /// </summary>
    private int TouchedID = -1;

    void Awake()
    {
        // The mask holds only this object's layer bit; for example, layer 8 gives 256.
        layer = 1 << gameObject.layer;
    }

    void Update()
    {
        if (ViewCamera.enabled)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (PositionOverButton(touch.position))
                    {
                        // A later touch that begins over the button replaces the tracked finger.
                        TouchedID = touch.fingerId + 1;
                    }
                }
                if (TouchedID == touch.fingerId + 1 && touch.phase == TouchPhase.Ended)
                {
                    if (PositionOverButton(touch.position))
                    {
                        // A click needs both the press and the release over the button; every
                        // release ends the press.
                        Clicked();
                        GlobalSounds.inst.PlaySound("Click", 0f);
                    }
                    TouchedID = -1;
                }
            }

            if (Input.touchCount == 0)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (PositionOverButton(Input.mousePosition))
                    {
                        TouchedID = 0;
                    }
                }
                if (TouchedID == 0 && Input.GetMouseButtonUp(0))
                {
                    if (PositionOverButton(Input.mousePosition))
                    {
                        Clicked();
                        GlobalSounds.inst.PlaySound("Click", 0f);
                    }
                    TouchedID = -1;
                }
            }
        }
    }

    bool PositionOverButton(Vector2 pos)
    {
        Ray ray = ViewCamera.ScreenPointToRay(pos);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layer))
        {
            // A hit counts only when the nearest collider on the layer is this one, so another
            // button in front on the same layer blocks it.
            if (hit.collider == GetComponent<Collider>())
            {
                return true;
            }
        }
        return false;
    }
}
