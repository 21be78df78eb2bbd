/*
 * Tests the curve animation components that drive a transform's position, rotation or scale
 * through keyframes. The cases cover playing forward and backward, looping, snapping to either
 * end, recording poses into keys, starting without a call, running on unscaled time, timing
 * waypoint legs by length, and scrubbing from touch drags. Slide builds a mover inside
 * EngineHost.Build and only then calls CreateAnimationCurve. The tests then step simulated time
 * and read the transform, the timer and the curve direction.
 */
using UnityEngine;
using Xunit;

public class CurveAnimationTests : EngineTest
{
    /// <summary>
    /// Each (x, t) pair becomes a key with value (x, 0, 0) at time t; for example, Keys((0, 0),
    /// (10, 1)) slides 10 units along x in one second.
    /// </summary>
    static KeyframesVector3 Keys(params (float x, float t)[] keys)
    {
        KeyframeVector3[] frames = new KeyframeVector3[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            frames[i] = new KeyframeVector3(new Vector3(keys[i].x, 0, 0), keys[i].t);
        }
        return new KeyframesVector3(frames);
    }

    // An object sliding along x; its curves are made after Awake has added CurveAnimations.
    static CurveAnimationPosition Slide(KeyframesVector3 keys, bool loop = false, bool atStart = false, bool unscaled = false)
    {
        CurveAnimationPosition anim = null;
        EngineHost.Build(() =>
        {
            anim = new GameObject("Mover").AddComponent<CurveAnimationPosition>();
            anim.keyframes = keys;
            anim.loop = loop;
            anim.atStart = atStart;
            anim.useTimescaleIndependent = unscaled;
        });
        anim.CreateAnimationCurve();
        return anim;
    }

    [Fact]
    public void PositionCurvePlaysForwardBackwardAndSnaps()
    {
        CurveAnimationPosition anim = Slide(Keys((0, 0), (10, 1)));
        // After one frame, an animation that has not been told to play is disabled;
        // AnimateTransform turns it on, and it turns itself off again once it goes idle.
        EngineHost.Step();
        Assert.False(anim.enabled);

        anim.AnimateTransform(CurveDirection.forward);
        EngineHost.StepSeconds(0.5f);
        // At the halfway time the range 3 to 7 leaves room for easing on the curve and for frame
        // timing.
        Assert.InRange(anim.transform.localPosition.x, 3f, 7f);
        // 1.1 seconds in total is past the one-second length, so the animation lands on the last
        // key and goes idle.
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(10f, anim.transform.localPosition.x, 3);
        Assert.Equal(CurveDirection.idle, anim.GetCurveDirection());
        Assert.False(anim.enabled);

        anim.AnimateTransform(CurveDirection.backward);
        EngineHost.StepSeconds(1.1f);
        Assert.Equal(0f, anim.transform.localPosition.x, 3);
        // Playing backward ends with the timer at exactly 0.
        Assert.Equal(0f, anim.GetAnimationTimer());

        anim.SnapToEnd();
        Assert.Equal(10f, anim.transform.localPosition.x, 3);
        anim.SnapToStart();
        Assert.Equal(0f, anim.transform.localPosition.x, 3);

        // Under a moved parent, a pose recorded as the last key comes back where it was recorded.
        Transform holder = new GameObject("Holder").transform;
        holder.position = new Vector3(100, 0, 0);
        anim.transform.parent = holder;
        anim.transform.localPosition = new Vector3(4, 0, 0);
        // The current local pose (4, 0, 0) is stored as key 1. Under the parent at x 100, snapping
        // to the start and then back to the end gives world x 104, which shows the key itself
        // changed.
        anim.RecordCurrentPosition(1);
        anim.SnapToStart();
        anim.SnapToEnd();
        Assert.Equal(104f, anim.transform.position.x, 3);
    }

    [Fact]
    public void LoopWrapsTheTimerBothWays()
    {
        CurveAnimationPosition anim = Slide(Keys((0, 0), (10, 1)), loop: true);
        anim.AnimateTransform(CurveDirection.forward);
        // 1.5 seconds on a one-second loop wraps the timer to about 0.5, and the direction stays
        // forward.
        EngineHost.StepSeconds(1.5f);
        Assert.Equal(CurveDirection.forward, anim.GetCurveDirection());
        Assert.InRange(anim.GetAnimationTimer(), 0.4f, 0.6f);

        anim.AnimateTransform(CurveDirection.backward);
        // Backward from about 0.5 for one second reaches -0.5, which wraps to about 0.5 again.
        EngineHost.StepSeconds(1f);
        Assert.Equal(CurveDirection.backward, anim.GetCurveDirection());
        Assert.InRange(anim.GetAnimationTimer(), 0.4f, 0.6f);
    }

    [Fact]
    public void AtStartPlaysByItselfAndUnscaledTimeRunsWhilePaused()
    {
        // The TimescaleIndependent object supplies the unscaled clock that the unscaled animation
        // reads.
        EngineHost.Build(() => new GameObject("Clock").AddComponent<TimescaleIndependent>());
        CurveAnimationPosition scaled = Slide(Keys((0, 0), (10, 1)), atStart: true);
        CurveAnimationPosition unscaled = Slide(Keys((0, 0), (10, 1)), atStart: true, unscaled: true);
        // With the time scale at zero, the scaled animation is set going forward but its timer
        // stays at 0. The unscaled one finishes within 1.2 real seconds and goes idle.
        Time.timeScale = 0f;
        EngineHost.StepSeconds(1.2f);
        Assert.Equal(10f, unscaled.transform.localPosition.x, 3);
        Assert.Equal(CurveDirection.idle, unscaled.GetCurveDirection());
        Assert.Equal(0f, scaled.GetAnimationTimer());
        Assert.Equal(CurveDirection.forward, scaled.GetCurveDirection());
    }

    [Fact]
    public void RotationAndScaleCurvesPlayToTheirKeys()
    {
        CurveAnimationRotation turn = null;
        CurveAnimationScale grow = null;
        EngineHost.Build(() =>
        {
            GameObject go = new GameObject("Spinner");
            turn = go.AddComponent<CurveAnimationRotation>();
            // The quaternion keyframes are made with two slots and then filled by SetKeyframe.
            turn.keyframes = new KeyframesQuaternion(2);
            turn.keyframes.SetKeyframe(0, Quaternion.identity, 0);
            turn.keyframes.SetKeyframe(1, Quaternion.Euler(0, 90, 0), 1);
            grow = go.AddComponent<CurveAnimationScale>();
            grow.keyframes = new KeyframesVector3(new[] { new KeyframeVector3(Vector3.one, 0), new KeyframeVector3(Vector3.one * 2, 1) });
        });
        turn.CreateAnimationCurve();
        grow.CreateAnimationCurve();
        Transform t = turn.transform;

        turn.AnimateTransform(CurveDirection.forward);
        grow.AnimateTransform(CurveDirection.forward);
        EngineHost.StepSeconds(0.5f);
        // Halfway through a 90-degree turn, the angle lands between 40 and 50 degrees, and the
        // scale between 1.3 and 1.7.
        Assert.InRange(t.eulerAngles.y, 40f, 50f);
        Assert.InRange(t.localScale.x, 1.3f, 1.7f);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(90f, t.eulerAngles.y, 1);
        Assert.Equal(2f, t.localScale.y, 3);

        // Backward, the pose follows the timer down from the last key.
        turn.AnimateTransform(CurveDirection.backward);
        EngineHost.StepSeconds(0.25f);
        // A quarter second back from the end puts the timer near 0.75, which gives about 67.5
        // degrees.
        Assert.InRange(t.eulerAngles.y, 62f, 73f);

        // Under a turned parent, a recorded local pose snaps back to itself; with applyToLocal
        // off, keys snap in world space, as they play.
        Transform holder = new GameObject("Holder").transform;
        holder.rotation = Quaternion.Euler(0, 30, 0);
        t.parent = holder;
        t.localRotation = Quaternion.Euler(0, 20, 0);
        // Key 0 records the local 20 degrees. After snapping away and back, the parent's 30
        // degrees add to it, giving 50 degrees in world space.
        turn.RecordCurrentRotation(0);
        turn.SnapToEnd();
        turn.SnapToStart();
        Assert.Equal(50f, t.eulerAngles.y, 1);
        // With applyToLocal off, key 1 (90 degrees) is set as the world rotation, so the parent's
        // turn is not added.
        turn.applyToLocal = false;
        turn.SnapToEnd();
        Assert.Equal(90f, t.eulerAngles.y, 1);
    }

    [Fact]
    public void WaypointsTimeTheirSegmentsByLength()
    {
        WaypointsSetCurveAnimation path = null;
        GameObject mover = null;
        EngineHost.Build(() =>
        {
            mover = new GameObject("Mover");
            mover.AddComponent<CurveAnimationPosition>();
            path = new GameObject("Path").AddComponent<WaypointsSetCurveAnimation>();
            path.curveAnimationObject = mover;
            path.waypoints = new Transform[3];
            Vector3[] points = { Vector3.zero, new Vector3(2, 0, 0), new Vector3(2, 4, 0) };
            for (int i = 0; i < 3; i++)
            {
                path.waypoints[i] = new GameObject("Point" + i).transform;
                path.waypoints[i].position = points[i];
            }
        });
        // The mover starts away from the path, and CreateAnimationCurves moves it onto the first
        // waypoint.
        mover.transform.position = new Vector3(5, 5, 5);
        path.CreateAnimationCurves();
        CurveAnimationPosition move = mover.GetComponent<CurveAnimationPosition>();
        Assert.Equal(Vector3.zero, mover.transform.position);
        // Average leg 6/2 = 3: the 2-unit leg takes 2/3 s, the 4-unit leg 4/3 s, 1 s a leg in all.
        Assert.Equal(2f / 3, move.keyframes.GetKeyframeTime(1), 3);
        // Two legs at an average of one second each give a total length of 2.
        Assert.Equal(2f, move.GetAnimationLength(), 3);

        move.AnimateTransform(CurveDirection.forward);
        // After 2/3 of a second the mover reaches the second waypoint at x 2; 1.5 more seconds
        // covers the 4/3-second leg to y 4.
        EngineHost.StepSeconds(2f / 3);
        Assert.Equal(2f, mover.transform.position.x, 1);
        EngineHost.StepSeconds(1.5f);
        Assert.Equal(4f, mover.transform.position.y, 3);
    }

    [Fact]
    public void TouchIncrementFollowsTheDragAndClampsOnRelease()
    {
        CurveAnimationPosition anim = Slide(Keys((0, 0), (10, 1)));
        EngineHost.Build(() =>
        {
            GameObject input = new GameObject("Input");
            input.AddComponent<TouchDistance>();
            input.AddComponent<TouchAcceleration>();
            InterpretTouchDistAccel dial = new GameObject("Dial").AddComponent<InterpretTouchDistAccel>();
            // A 50-pixel drag lands near x 5, half of the one-second curve, which fits 100 pixels
            // to one unit of timer.
            dial.pixelToWorldUnitRatio = 100;
            dial.valueDamping = 30;
            TouchIncrementCurveAnimations increment = new GameObject("Increment").AddComponent<TouchIncrementCurveAnimations>();
            increment.interpretTouchDistAccel = dial;
            increment.curveAnimationTransforms = new CurveAnimationTransform[] { anim };
        });
        Drag(100, 150);
        Assert.InRange(anim.transform.localPosition.x, 4.5f, 5.5f);
        // The second drag adds to the first; past the end the value is held at 1.
        Drag(100, 250);
        Assert.Equal(10f, anim.transform.localPosition.x, 2);
        Drag(200, 150);
        Assert.InRange(anim.transform.localPosition.x, 4.5f, 5.5f);
    }

    static void Drag(float fromX, float toX)
    {
        // The button is pressed at fromX, moved to toX and held for half a second, then released
        // and given another half second to settle under the damping.
        EngineHost.SetMouse(new Vector3(fromX, 100, 0), true);
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(toX, 100, 0), true);
        EngineHost.StepSeconds(0.5f);
        EngineHost.SetMouse(new Vector3(toX, 100, 0), false);
        EngineHost.StepSeconds(0.5f);
    }
}
