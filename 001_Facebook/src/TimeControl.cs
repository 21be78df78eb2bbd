/*
 * Eases Time.timeScale from its current value to the lower of the game and menu targets over half
 * a second of real time. A menu target of 0 therefore pauses the game whatever the game target is.
 * Each new target restarts the ease from the current scale.
 */
using UnityEngine;

public class TimeControl : MonoBehaviour {

    public static TimeControl   inst;
    public float                TargetGameTime = 1;
    public float                TargetMenuTime = 1;
    private float               progress;
    private float               StartTime;
    private float               lastTime;

    void Awake()
    {
        inst = this;
        enabled = false;
    }

    public void SetMenuTime(float f)
    {
        TargetMenuTime = f;
        startTimeChange();
    }

    public void SetGameTime(float f)
    {
        TargetGameTime = f;
        startTimeChange();
    }

    void startTimeChange()
    {
        StartTime = Time.timeScale;
        progress = 0;
        lastTime = Time.realtimeSinceStartup;
        enabled = true;
    }

    void Update()
    {
        // Real time is used because scaled time stops as the scale nears 0. Once progress passes
        // 1, Lerp clamps it and the target is held.
        progress += (Time.realtimeSinceStartup - lastTime) * 2f;
        Time.timeScale = Mathf.Lerp(StartTime, Mathf.Min(TargetGameTime, TargetMenuTime), progress);
        if(progress>1)
        {
            enabled = false;
        }
        lastTime = Time.realtimeSinceStartup;
    }
}
