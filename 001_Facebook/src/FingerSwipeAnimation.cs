/*
 * Loops a swipe hint on a two-second real-time cycle, driving local Y and material alpha from
 * curves. SetState switches the per-frame animation and the renderer together.
 */
using UnityEngine;

public class FingerSwipeAnimation : MonoBehaviour
{
    public AnimationCurve Ypos;
    public AnimationCurve Alpha;
    public Color objectColor;

    public void SetState(bool state)
    {
        enabled = state;
        GetComponent<Renderer>().enabled = state;
    }
    void Update()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, Ypos.Evaluate(Mathf.Repeat(Time.realtimeSinceStartup, 2)), transform.localPosition.z);
        GetComponent<Renderer>().material.color = new Color(objectColor.r, objectColor.g, objectColor.b, Alpha.Evaluate(Mathf.Repeat(Time.realtimeSinceStartup, 2)));
    }
}
