/*
 * Scrolls a digit-wheel texture vertically toward the offset for a chosen digit, and keeps Update
 * on only while the wheel is still moving.
 */
using UnityEngine;

public class CylinderCounter : MonoBehaviour {

    private Quaternion startingRot;
    private Quaternion GoalRotation;

    private int CurrentValue = -1;
    private float TargetOffset;
    private float progress;
    private float currentOffset;

    public void InitWheel()
    {
        SetValue(6);
    }

    public void SetValue(int digit)
    {
        if (CurrentValue != digit)
        {
            // Each digit takes a tenth of the texture height: digit 3 gives 1 - 0.3 = 0.7.
            TargetOffset = 1 - (0.1f * digit);
            enabled = true;
        }
    }

    void    Update()
    {
        // Offsets are scaled to degrees so that MoveTowardsAngle wraps around the texture, turning
        // at most half a turn (180 degrees) per second.
        currentOffset = Mathf.MoveTowardsAngle(currentOffset * 360, TargetOffset * 360, 180 * Time.deltaTime) / 360;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, currentOffset));
        if (currentOffset == TargetOffset)
        {
            enabled = false;
        }
    }
}
