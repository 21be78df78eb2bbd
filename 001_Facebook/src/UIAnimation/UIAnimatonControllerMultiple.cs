/*
 * Drives arrays of UIAnimator components from one shared timeline. Each frame, when the timeline's
 * Update returns true, every container rescales timer times duration into its own span, clamps the
 * result to 0..1 and passes it to each animator's Animate. The playback methods forward to the
 * timeline, choosing a restart or a turn-around from whether the timer sits at an end.
 */
using UnityEngine;
using UIAnimation;

public class UIAnimatonControllerMultiple : MonoBehaviour {

    [Header("Settings")]
    public bool playAutomatically;
    public TimePan anim;
    [Space(10)]
    public UIAnimationContainer[] Animations = new UIAnimationContainer[1];

    public void Awake()
    {
        if (playAutomatically) anim.Play();
    }

    /// <summary>
    /// Reapplies the current timeline pose on every inspector edit.
    /// </summary>
    private void OnValidate()
    {
        UpdateAnimations();
    }

    public void UpdateAnimations()
    {
        foreach (UIAnimationContainer c in Animations)
        {
            // Example: timer 0.5 and duration 4 give 2, and a span of 1 to 3 turns that into
            // (2-1)/2 = 0.5.
            float t = anim.timer * anim.duration;
            t -= c.span.start;
            t /= Mathf.Abs(c.span.start - c.span.end);
            t = Mathf.Clamp01(t);

            for (int i = 0; i < c.AnimatedUIObjects.Length; i++)
            {
                if (c.AnimatedUIObjects[i]) c.AnimatedUIObjects[i].Animate(t);
                // Holds the container's last local value, written only when the container has at
                // least one entry.
                c.preview = t;
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (anim.Update())
        {
            UpdateAnimations();
        }
    }

    public void Play()
    {
        // A timer at 0 starts afresh; anywhere else the timeline continues forward from its
        // current point.
        if (anim.timer == 0)
        {
            anim.Play();
        }
        else
        {
            anim.Forward();
        }
    }

    public void PlayReverse()
    {
        // Only a finished timeline restarts from its end; otherwise it turns back from where it is.
        if (anim.timer == 1)
        {
            anim.PlayReverse();
        }
        else
        {
            anim.Rewind();
        }
    }

    public void Rewind()
    {
        anim.Rewind();
    }

    public void Forward()
    {
        anim.Forward();
    }

    public void Stop()
    {
        anim.Stop();
    }

    public void SetTimerToStart()
    {
        anim.SetTimerToStart();
    }

    public void SetTimerToEnd()
    {
        anim.SetTimerToEnd();
    }
}

namespace UIAnimation
{
    [System.Serializable]
    public class UIAnimationContainer
    {
        public AnimationCurve curve;
        [Range(0, 1)]
        public float preview;
        public UIAnimator[] AnimatedUIObjects;
        public StartEndfloat span = new StartEndfloat(0f, 1f);
    }
}
