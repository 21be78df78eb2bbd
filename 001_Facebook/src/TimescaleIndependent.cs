using UnityEngine;

/// <summary>
/// Frame time that ignores Time.timeScale, for effects that must keep moving while the game is
/// slowed or paused.
/// </summary>
public class TimescaleIndependent : MonoBehaviour
{
    public static TimescaleIndependent inst;

    /// <summary>
    /// Real seconds between the last frame and this one.
    /// </summary>
    public float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }

    void Awake()
    {
        inst = this;
    }
}
