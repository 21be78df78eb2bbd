using UnityEngine;

/// <summary>
/// A timer that runs from 0 to 1 over duration seconds, forward or backward, set up in the
/// inspector. Its owner calls Update once per frame.
/// </summary>
[System.Serializable]
public class TimePan
{
    public float duration = 1;
    [Range(0, 1)]
    public float timer;
    public bool animating;

    private bool reverse;

    /// <summary>
    /// Moves the timer by this frame's time in the played direction, clamped to 0..1. The frame
    /// that reaches an end still counts as running, so its owner shows the end pose; the next call
    /// stops there and returns false.
    /// </summary>
    public bool Update()
    {
        if (!animating)
        {
            return false;
        }

        float end = reverse ? 0 : 1;
        if (timer == end)
        {
            animating = false;
            return false;
        }

        float step = duration > 0 ? Time.deltaTime / duration : 1;
        timer = Mathf.Clamp01(reverse ? timer - step : timer + step);
        return true;
    }

    /// <summary>
    /// From the start, forward.
    /// </summary>
    public void Play()
    {
        timer = 0;
        Forward();
    }

    /// <summary>
    /// From the end, backward.
    /// </summary>
    public void PlayReverse()
    {
        timer = 1;
        Rewind();
    }

    /// <summary>
    /// Backward from where the timer is.
    /// </summary>
    public void Rewind()
    {
        reverse = true;
        animating = true;
    }

    /// <summary>
    /// Forward from where the timer is.
    /// </summary>
    public void Forward()
    {
        reverse = false;
        animating = true;
    }

    public void Stop()
    {
        animating = false;
    }

    public void SetTimerToStart()
    {
        timer = 0;
    }

    public void SetTimerToEnd()
    {
        timer = 1;
    }
}
