/*
 * A component that animates its own transform between start and end values for position, rotation,
 * scale, RectTransform size and CanvasGroup alpha. Animate takes an external 0..1 value, eases it
 * through curve and writes every channel. OnValidate instead applies the pose at the preview
 * slider, so edits show in the editor. AssignToStart and AssignToEnd record the current pose into
 * the start or end of each channel.
 */
using UnityEngine;

public class UIAnimator : MonoBehaviour
{
    [Header("Animation")]
    [Range(0, 1)]
    public float preview;
    public AnimationCurve curve;

    [Header("Position")]
    public AnchorType positionType;

    public enum AnchorType
    {
        Local,
        Global,
        Anchored
    }

    public UIAnimation.StartEndVector3 animatedPosition;

    [Header("Rotation")]
    public AnchorType2 rotationType;
    public enum AnchorType2
    {
        Local,
        Global
    }

    public UIAnimation.StartEndVector3 animatedRotation;

    [Header("Scale")]
    public UIAnimation.StartEndVector3 animatedScale = new UIAnimation.StartEndVector3(Vector3.one);

    [Header("Width Height")]
    public UIAnimation.StartEndVector2 animatedWidthHeight;

    [Header("Alpha (Requires Canvas Group)")]
    public UIAnimation.StartEndfloat animatedAlpha;

    private RectTransform _rectTransform;
    private CanvasGroup _canvasGroup;
    private RectTransform rectTransform { get { if (!_rectTransform) GetComponentReferences(); return _rectTransform; } }
    private CanvasGroup canvasGroup { get { if (!_canvasGroup) GetComponentReferences(); return _canvasGroup; } }

    /// <summary>
    /// Fetches only the references still missing, so a missing CanvasGroup is searched for again on
    /// each access.
    /// </summary>
    void GetComponentReferences()
    {
        if (!_rectTransform) _rectTransform = GetComponent<RectTransform>();
        if (!_canvasGroup) _canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// No channel can be skipped: each call overwrites position, rotation, scale and, where the
    /// components exist, size and alpha. Example: a linear curve, t 0.5 and positions (0,0,0) to
    /// (100,0,0) place the object at (50,0,0).
    /// </summary>
    public void Animate(float t)
    {
        t = curve.Evaluate(t);

        UpdatePosition(t);
        UpdateRotation(t);
        UpdateScale(t);
        UpdateWidthHeight(t);
        UpdateAlpha(t);
    }

    /// <summary>
    /// Runs whenever inspector values change, so editing any field, not only preview, moves the
    /// object to the preview pose.
    /// </summary>
    private void OnValidate()
    {
        GetComponentReferences();
        UpdatePosition();
        UpdateRotation();
        UpdateScale();
        UpdateWidthHeight();
        UpdateAlpha();
    }

    /// <summary>
    /// Each parameterless overload maps preview through curve and applies one channel.
    /// </summary>
    void UpdatePosition()
    {
        UpdatePosition(curve.Evaluate(preview));
    }

    void UpdatePosition(float t)
    {
        switch (positionType)
        {
            case AnchorType.Local:
                transform.localPosition = animatedPosition.Evaluate(t);
                break;
            case AnchorType.Global:
                transform.position = animatedPosition.Evaluate(t);
                break;
            case AnchorType.Anchored:
                // Anchored mode reads the RectTransform without the null check used for size.
                rectTransform.anchoredPosition = animatedPosition.Evaluate(t);
                break;

        }
    }

    void UpdateRotation()
    {
        UpdateRotation(curve.Evaluate(preview));
    }

    void UpdateRotation(float t)
    {
        transform.eulerAngles = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        switch (rotationType)
        {
            case AnchorType2.Local:
                transform.localEulerAngles = animatedRotation.Evaluate(t);
                break;
            case AnchorType2.Global:
                transform.eulerAngles = animatedRotation.Evaluate(t);
                break;

        }
    }

    void UpdateScale()
    {
        UpdateScale(curve.Evaluate(preview));
    }

    void UpdateScale(float t)
    {
        transform.localScale = animatedScale.Evaluate(t);
    }

    void UpdateWidthHeight()
    {
        UpdateWidthHeight(curve.Evaluate(preview));
    }

    void UpdateWidthHeight(float t)
    {
        // The guard lets the component run on objects with a plain Transform, where the size step
        // is skipped.
        if (rectTransform) rectTransform.sizeDelta = animatedWidthHeight.Evaluate(t);
    }

    void UpdateAlpha()
    {
        UpdateAlpha(curve.Evaluate(preview));
    }

    void UpdateAlpha(float t)
    {
        if (canvasGroup) canvasGroup.alpha = animatedAlpha.Evaluate(t);
    }

    /// <summary>
    /// Captures the current pose into every start value, reading position and rotation in the
    /// spaces selected above; size and alpha are taken only when their components exist.
    /// </summary>
    public void AssignToStart()
    {
        switch (positionType)
        {
            case AnchorType.Local:
                animatedPosition.start = transform.localPosition;
                break;
            case AnchorType.Global:
                animatedPosition.start = transform.position;
                break;
            case AnchorType.Anchored:
                // Only x and y are kept here, and the stored z becomes 0.
                animatedPosition.start = rectTransform.anchoredPosition;
                break;
        }

        switch (rotationType)
        {
            case AnchorType2.Local:
                // Angles come back in 0..360, so -30 set in the inspector is stored as 330.
                animatedRotation.start = transform.localEulerAngles;
                break;
            case AnchorType2.Global:
                animatedRotation.start = transform.eulerAngles;
                break;
        }

        animatedScale.start = transform.localScale;
        if (rectTransform) animatedWidthHeight.start = rectTransform.sizeDelta;
        if (canvasGroup) animatedAlpha.start = canvasGroup.alpha;
    }

    /// <summary>
    /// Mirror of AssignToStart that fills the end values instead.
    /// </summary>
    public void AssignToEnd()
    {
        switch (positionType)
        {
            case AnchorType.Local:
                animatedPosition.end = transform.localPosition;
                break;
            case AnchorType.Global:
                animatedPosition.end = transform.position;
                break;
            case AnchorType.Anchored:
                animatedPosition.end = rectTransform.anchoredPosition;
                break;
        }

        switch (rotationType)
        {
            case AnchorType2.Local:
                animatedRotation.end = transform.localEulerAngles;
                break;
            case AnchorType2.Global:
                animatedRotation.end = transform.eulerAngles;
                break;
        }

        animatedScale.end = transform.localScale;
        if (rectTransform) animatedWidthHeight.end = rectTransform.sizeDelta;
        if (canvasGroup) animatedAlpha.end = canvasGroup.alpha;
    }

}
