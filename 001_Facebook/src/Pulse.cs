/*
 * Pulses a UI element by growing it above the width it had at Awake and back again, following a
 * 0-1-0 curve on an AnimationPlayer.
 */
using UnityEngine;

public class Pulse : MonoBehaviour {

    [Header("Pulse Settings")]
    public AnimationPlayer anim = new AnimationPlayer(new Keyframe[]{new Keyframe(0,0), new Keyframe(0.5f,1), new Keyframe(1,0)});
    [Space(5)]
    public bool pulseFromStart = true;
    public float additionalSize = 10;

    RectTransform myRect;
    float originalScale;
    bool doPulse;

    void Awake() {
        myRect = gameObject.GetComponent<RectTransform>();
        originalScale = myRect.sizeDelta.x;

        if( pulseFromStart ) {
            StartPulse();
        }
    }

    void Update() {

        if( !anim.animating ) {
            return;
        }

        // Width and height both take this value: with width 50 and additionalSize 10, an Evaluate
        // result of 1 gives a 60 by 60 element.
        myRect.sizeDelta = Vector2.one * ( originalScale + ( anim.Evaluate() * additionalSize ) );
    }

    public void StartPulse() {
        // Play is called only when the timer is exactly 1; at any other value Forward is called.
        if( anim.timer != 1 ) {
            anim.Forward();
        } else {
            anim.Play();
        }
    }

    public void StopPulse() {
        anim.Stop();
    }
}
