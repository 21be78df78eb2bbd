/*
 * Tests of the UI animation components driven by frame stepping. They cover a two-container
 * timeline played forward, back and reversed half-way, a self-timed animator, the Pulse effect, a
 * LerpToUI flyer, and UIAnimationData applied directly. The Animator and Timeline builders fill
 * the same fields the Inspector would.
 */
using UIAnimation;
using UnityEngine;
using Xunit;
using static SceneBits;

public class UIAnimationTests : EngineTest
{
    /// <summary>
    /// A straight line from (0,0) to (1,1) with tangents of 1, so the curve value equals the time.
    /// </summary>
    public static AnimationCurve Linear()
    {
        return new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    }

    // An animator that moves its object between two local points, turns it 0..90 degrees about z
    // when it moves, doubles its scale and fades its canvas group (fields as the Inspector fills them).
    public static UIAnimator Animator(GameObject go, Vector3 from, Vector3 to, float alphaFrom, float alphaTo)
    {
        // Adds a CanvasGroup only when one is missing, so a second animator on the same object
        // shares it.
        if (go.GetComponent<CanvasGroup>() == null)
        {
            go.AddComponent<CanvasGroup>();
        }
        UIAnimator a = go.AddComponent<UIAnimator>();
        a.curve = Linear();
        a.animatedPosition = new StartEndVector3(from) { end = to };
        // Rotation and scale change only when the two points differ; with from equal to to they
        // stay at identity.
        a.animatedRotation = new StartEndVector3(Vector3.zero) { end = from == to ? Vector3.zero : new Vector3(0, 0, 90) };
        a.animatedScale = new StartEndVector3(Vector3.one) { end = from == to ? Vector3.one : 2 * Vector3.one };
        // Width and height get only a start of 100 by 100.
        a.animatedWidthHeight = new StartEndVector2(new Vector2(100, 100));
        a.animatedAlpha = new StartEndfloat(alphaFrom, alphaTo);
        return a;
    }

    /// <summary>
    /// Builds one container spanning 0 to duration with all the animators, under a TimePan of that
    /// length.
    /// </summary>
    public static UIAnimatonControllerMultiple Timeline(GameObject go, float duration, params UIAnimator[] animators)
    {
        UIAnimatonControllerMultiple c = go.AddComponent<UIAnimatonControllerMultiple>();
        c.anim = new TimePan { duration = duration };
        c.Animations = new[] { new UIAnimationContainer { curve = Linear(), span = new StartEndfloat(0, duration), AnimatedUIObjects = animators } };
        return c;
    }

    [Fact]
    public void TimelineAnimatesEachContainerOverItsSpanForwardAndBack()
    {
        GameObject a = null, b = null;
        UIAnimatonControllerMultiple timeline = null;
        EngineHost.Build(() =>
        {
            a = Obj("A");
            b = Obj("B");
            // A moves from 0 to 100 on x and fades from 0 to 1 over the whole 2 s.
            timeline = Timeline(Obj("Timeline"), 2f, Animator(a, Vector3.zero, new Vector3(100, 0, 0), 0, 1));
            // B moves only in the second half of the timeline.
            UIAnimationContainer late = new UIAnimationContainer { curve = Linear(), span = new StartEndfloat(1f, 2f),
                AnimatedUIObjects = new[] { Animator(b, Vector3.zero, new Vector3(0, 50, 0), 0, 1) } };
            // Replaces the array so the timeline holds both containers, the first unchanged.
            timeline.Animations = new[] { timeline.Animations[0], late };
        });
        timeline.Play();
        EngineHost.StepSeconds(1f);
        // At 1 s of 2, A is half way with alpha near 0.5, while B, whose span starts at 1 s, has
        // not moved.
        Assert.InRange(a.GetComponent<CanvasGroup>().alpha, 0.49f, 0.51f);
        Assert.Equal(Vector3.zero, b.transform.localPosition);
        // Past 2 s both are at their ends: A at x 100, turned 90 degrees, scale 2 and alpha 1.
        EngineHost.StepSeconds(1.1f);
        Assert.Equal(new Vector3(100, 0, 0), a.transform.localPosition);
        // A has no parent, so its world z angle equals the local 90.
        Assert.InRange(a.transform.eulerAngles.z, 89.9f, 90.1f);
        Assert.Equal(2 * Vector3.one, a.transform.localScale);
        Assert.Equal(1f, a.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(new Vector3(0, 50, 0), b.transform.localPosition);

        // One second back from the end, B is near its start and A is about half way.
        timeline.PlayReverse();
        EngineHost.StepSeconds(1f);
        Assert.InRange(b.transform.localPosition.y, 0f, 0.5f);
        Assert.InRange(a.transform.localPosition.x, 49f, 51f);
        EngineHost.StepSeconds(1.1f);
        Assert.Equal(Vector3.zero, a.transform.localPosition);
        Assert.Equal(0f, a.GetComponent<CanvasGroup>().alpha);

        // Reversed half-way, it turns back from where it is.
        timeline.Play();
        EngineHost.StepSeconds(1f);
        timeline.PlayReverse();
        EngineHost.StepSeconds(0.5f);
        // Worked: forward 1 s puts A at x 50; 0.5 s back removes a quarter of the 2 s run, leaving
        // x 25.
        Assert.InRange(a.transform.localPosition.x, 24f, 26f);
    }

    [Fact]
    public void SelfAnimatorPlaysOnItsOwnTimerAndLeavesTheObjectWhenStopped()
    {
        UISelfAnimator self = null;
        EngineHost.Build(() =>
        {
            GameObject go = Obj("Self");
            go.AddComponent<RectTransform>();
            self = go.AddComponent<UISelfAnimator>();
            // playAutomatically starts the animation without a Play call.
            self.playAutomatically = true;
            self.anim = new AnimationPlayer { duration = 1f };
            // Anchored mode drives the RectTransform's anchoredPosition and sizeDelta.
            self.positionType = UISelfAnimator.AnchorType.Anchored;
            self.animatedPosition = new StartEndVector3(Vector3.zero) { end = new Vector3(0, 200, 0) };
            self.animatedRotation = new StartEndVector3(Vector3.zero);
            self.animatedScale = new StartEndVector3(Vector3.one) { end = new Vector3(3, 3, 1) };
            self.animatedWidthHeight = new StartEndVector2(new Vector2(10, 10)) { end = new Vector2(30, 20) };
            self.animatedAlpha = new StartEndfloat(1, 1);
        });
        RectTransform rect = (RectTransform)self.transform;
        EngineHost.StepSeconds(1.1f);
        Assert.Equal(new Vector2(0, 200), rect.anchoredPosition);
        Assert.Equal(new Vector2(30, 20), rect.sizeDelta);

        // The rect is moved after the animation ends; a step later it has not been overwritten.
        rect.anchoredPosition = new Vector2(5, 5);
        EngineHost.Step();
        Assert.Equal(new Vector2(5, 5), rect.anchoredPosition);

        // Reverse starts from the end values: at 0.5 s y is near 100 of 200, and by 1.1 s the
        // scale is back to 1.
        self.PlayReverse();
        EngineHost.StepSeconds(0.5f);
        Assert.InRange(rect.anchoredPosition.y, 90f, 110f);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(new Vector3(1, 1, 1), rect.localScale);
    }

    [Fact]
    public void PulseSwellsAndSettlesBackThenRestarts()
    {
        Pulse pulse = null;
        EngineHost.Build(() =>
        {
            pulse = Obj("Pulse").AddComponent<Pulse>();
            pulse.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
        });
        RectTransform rect = (RectTransform)pulse.transform;
        // Half way through the pulse the width has swelled to about 110.
        EngineHost.StepSeconds(0.5f);
        Assert.InRange(rect.sizeDelta.x, 109f, 110.01f);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(new Vector2(100, 100), rect.sizeDelta);
        // The pulse stops by itself; StartPulse runs it again, and a quarter in the width is
        // between 103 and 108.
        Assert.False(pulse.anim.animating);

        pulse.StartPulse();
        EngineHost.StepSeconds(0.25f);
        Assert.InRange(rect.sizeDelta.x, 103f, 108f);
    }

    [Fact]
    public void LerpToUIFliesToItsTargetThenCompletesOnceAndGoes()
    {
        LerpToUI flyer = null;
        EngineHost.Build(() =>
        {
            // The coin sits under an 800 by 480 canvas rect.
            GameObject go = Obj("Coin", Rect("Canvas", null, Vector2.zero, new Vector2(800, 480)));
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            flyer = go.AddComponent<LerpToUI>();
            // Both ends of the duration range are 0.5, so the flight takes exactly 0.5 s.
            flyer.duration = new Vector2(0.5f, 0.5f);
            flyer.lerpCurve = Linear();
        });
        int completed = 0;
        flyer.onComplete.AddListener(() => completed++);
        RectTransform rect = (RectTransform)flyer.transform;
        // Initialize places the flyer at the given local point at once.
        flyer.Initialize(new Vector2(300, -200));
        Assert.Equal(new Vector3(300, -200, 0), rect.localPosition);
        EngineHost.StepSeconds(0.25f);
        // Half way through, the 40-unit size has shrunk to about 30.
        Assert.InRange(rect.sizeDelta.x, 25f, 35f);
        Assert.Equal(0, completed);
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(1, completed);
        // Unity's == reports a destroyed object as null, so the flyer destroyed itself after
        // completing once.
        Assert.True(flyer == null);
    }

    [Fact]
    public void AnimationDataDrivesOnlyTheUnignoredPartsOnceUnlocked()
    {
        GameObject target = null;
        EngineHost.Build(() =>
        {
            // Under a parent turned 30 degrees, so local and world rotations differ.
            Transform parent = Obj("Parent").transform;
            parent.eulerAngles = new Vector3(0, 0, 30);
            target = Obj("Target", parent, new Vector3(1, 2, 3));
            target.AddComponent<CanvasGroup>();
        });
        // As first built, Animate changes nothing: the scale stays 1 until locked is cleared.
        UIAnimationData data = new UIAnimationData
        {
            target = target, curve = Linear(), ignoreScale = false, ignoreAlpha = false, ignoreRotation = false,
            animatedPosition = new StartEndVector3(Vector3.zero), animatedScale = new StartEndVector3(Vector3.one) { end = new Vector3(3, 3, 3) },
            animatedAlpha = new StartEndfloat(1, 0), animatedRotation = new StartEndVector3(Vector3.zero) { end = new Vector3(0, 0, 90) }
        };
        data.Animate(0.5f);
        Assert.Equal(Vector3.one, target.transform.localScale);

        data.locked = false;
        // Worked at t 0.5: scale 1 to 3 gives 2, alpha 1 to 0 gives 0.5, and rotation 0 to 90
        // gives 45.
        data.Animate(0.5f);
        Assert.Equal(new Vector3(2, 2, 2), target.transform.localScale);
        Assert.Equal(0.5f, target.GetComponent<CanvasGroup>().alpha);
        // Position stays at its set (1,2,3) rather than moving to the zero in animatedPosition.
        Assert.Equal(new Vector3(1, 2, 3), target.transform.localPosition);
        Assert.InRange(target.transform.localEulerAngles.z, 44.9f, 45.1f);   // rotationType Local
    }
}
