using UnityEngine;

/// <summary>
/// A TimePan whose 0..1 timer drives an easing curve.
/// </summary>
[System.Serializable]
public class AnimationPlayer : TimePan
{
    public AnimationCurve curve;

    public AnimationPlayer()
    {
        curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    }

    public AnimationPlayer(Keyframe[] keys)
    {
        curve = new AnimationCurve(keys);
    }

    /// <summary>
    /// Advances the player one frame, as Update does, and gives the curve's value at the new
    /// timer. For owners that drive the player through Evaluate alone (Pulse); an owner that calls
    /// Update reads curve.Evaluate(timer) instead.
    /// </summary>
    public float Evaluate()
    {
        Update();
        return curve.Evaluate(timer);
    }
}
