/*
 * Shows dodge hints as rows of arrow objects on every registered screen. Each instance adds itself
 * to the static ActiveScreens list in Awake. UpdateScreens sends grouped moves to the screens
 * whose GameObject is active, and each one rebuilds its arrows. A screen skips the build when the
 * first sibling track section's Reverse flag differs from reversed. Update pulses arrow scale
 * along a DodgeHintHud curve for one cycle, using timescale-independent time when it exists, then
 * disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintScreen : MonoBehaviour
{

    public Transform ArrowTransform;
    public Transform ArrowTransformDouble;
    public bool reversed;
    Transform[] CurrentDisplayArrows = new Transform[0];
    List<Vector2> groupedMoves = new List<Vector2>();
    public bool ScreenActive = false;
    /// <summary>
    /// Static, so it outlives scenes. Awake clears it only when its first entry compares equal to
    /// null, as a destroyed Unity object does.
    /// </summary>
    public static List<HintScreen> ActiveScreens = new List<HintScreen>();

    public static void UpdateScreens(List<Vector2> GroupedMoves)
    {
        foreach (HintScreen screen in ActiveScreens)
        {
            if (screen.gameObject.activeInHierarchy)
            {
                screen.DisplayMoves(GroupedMoves);
            }
        }
    }

    void DisplayMoves(List<Vector2> _groupedMoves)
    {
        groupedMoves = _groupedMoves;
        RenderArrows();
    }
    public void RenderArrows()
    {
        // Old arrows are destroyed before the early return, so a screen whose Reverse flag does
        // not match ends up showing nothing.
        foreach (Transform arrow in CurrentDisplayArrows)
        {
            Destroy(arrow.gameObject);
        }
        CurrentDisplayArrows = new Transform[0];
        TrackSection[] curTracks = transform.parent.GetComponentsInChildren<TrackSection>();
        // Needs at least one TrackSection under the parent, and only the first one's Reverse is
        // compared.
        if (curTracks[0].Reverse != reversed)
        {
            return;
        }

        // With 3 moves and arrow scale 1, centerOffset is 2 and the spacing is -2 + i * 1.7, which
        // places the arrows at -2, -0.3 and 1.4.
        float centerOffset = (groupedMoves.Count - 1) * ArrowTransform.localScale.x;
        CurrentDisplayArrows = new Transform[groupedMoves.Count];
        for (int i = 0; i < groupedMoves.Count; i++)
        {
            // A grouped move longer than one cell, such as (2, 0), gets the double arrow, while
            // (1, 0) gets the single one.
            if (groupedMoves[i].magnitude > 1.0f)
            {
                CurrentDisplayArrows[i] = Instantiate(ArrowTransformDouble, transform.position, Quaternion.identity);
            }
            else
            {
                CurrentDisplayArrows[i] = Instantiate(ArrowTransform, transform.position, Quaternion.identity);
            }

            CurrentDisplayArrows[i].parent = transform;
            CurrentDisplayArrows[i].localPosition = new Vector3(-centerOffset + i * ArrowTransform.localScale.x * 1.7f, 0, 0);
            CurrentDisplayArrows[i].localRotation = DirToArrowRotation(groupedMoves[i]);
            // Component-wise product: a screen scale of (2, 2, 1) and an arrow scale of (0.5, 0.5,
            // 1) give (1, 1, 1).
            CurrentDisplayArrows[i].localScale = new Vector3(transform.localScale.x * CurrentDisplayArrows[i].localScale.x, transform.localScale.y * CurrentDisplayArrows[i].localScale.y, transform.localScale.z * CurrentDisplayArrows[i].localScale.z);
            CurrentDisplayArrows[i].gameObject.layer = 1;
        }
    }

    /// <summary>
    /// Picks the dominant axis: positive x gives 90 degrees, negative x -90, negative y 0 and
    /// positive y 180. Equal magnitudes such as (1, 1), or zero, fall through to identity.
    /// </summary>
    public Quaternion DirToArrowRotation(Vector2 v)
    {
        if (Mathf.Sign(v.x) == 1 && Mathf.Abs(v.x) > Mathf.Abs(v.y))
        {
            return Quaternion.Euler(0, 0, 90);
        }

        if (Mathf.Sign(v.x) == -1 && Mathf.Abs(v.x) > Mathf.Abs(v.y))
        {
            return Quaternion.Euler(0, 0, -90);
        }

        if (Mathf.Sign(v.y) == -1 && Mathf.Abs(v.y) > Mathf.Abs(v.x))
        {
            return Quaternion.Euler(0, 0, 0);
        }

        if (Mathf.Sign(v.y) == 1 && Mathf.Abs(v.y) > Mathf.Abs(v.x))
        {
            return Quaternion.Euler(0, 0, 180);
        }

        return Quaternion.identity;
    }

    void Awake()
    {
        gameObject.layer = 12;
        if (ActiveScreens.Count > 0 && ActiveScreens[0] == null)
        {
            ActiveScreens.Clear();
        }
        ActiveScreens.Add(this);
        enabled = false;
    }

    void PulseArrows()
    {
        enabled = true;
        progress = 0;
    }

    float progress = 0;

    public void Update()
    {
        // Progress advances 2 per second, so the pulse curve is sampled from 0 to 1 over half a
        // second.
        if (TimescaleIndependent.inst != null)
        {
            progress += TimescaleIndependent.inst.deltaTime * 2;
        }
        else
        {
            progress += Time.deltaTime * 2;
        }

        foreach (Transform t in CurrentDisplayArrows)
        {
            if (t != null && DodgeHintHud.inst != null)
            {
                t.localScale = ArrowTransform.localScale * DodgeHintHud.inst.ChangePulse.Evaluate(progress);
            }
            else
            {
                // Disabling stops later frames, but this frame's loop still finishes.
                enabled = false;
            }
        }
        if (progress >= 1)
        {
            enabled = false;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(transform.position, 0.4f);
        Vector3[] corners = new Vector3[4];
        corners[0] = transform.position + transform.rotation * new Vector3(transform.localScale.x * 2.5f, transform.localScale.y * 1.5f, 0);
        corners[1] = transform.position + transform.rotation * new Vector3((-transform.localScale.x) * 2.5f, transform.localScale.y * 1.5f, 0);
        corners[2] = transform.position + transform.rotation * new Vector3((-transform.localScale.x) * 2.5f, (-transform.localScale.y) * 1.5f, 0);
        corners[3] = transform.position + transform.rotation * new Vector3(transform.localScale.x * 2.5f, (-transform.localScale.y) * 1.5f, 0);

        Gizmos.DrawLine(corners[0], corners[1]);
        Gizmos.DrawLine(corners[1], corners[2]);
        Gizmos.DrawLine(corners[2], corners[3]);
        Gizmos.DrawLine(corners[3], corners[0]);
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * -2);
    }
}
