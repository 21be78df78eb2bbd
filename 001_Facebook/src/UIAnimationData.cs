/*
 * A serializable entry that animates another GameObject, target, rather than the object that holds
 * it. Animate eases t through curve and writes each channel whose ignore flag is off, in the space
 * chosen by the position and rotation types; nothing happens without a target or while locked.
 * AssignToStart and AssignToEnd capture the target's current state into the start or end of every
 * channel, whatever the ignore flags.
 */
using UnityEngine;
using UIAnimation;

[System.Serializable]
public class UIAnimationData
{
    [Header("Object")]
    public GameObject target;

    [Header("Animation")]
    public StartEndfloat span;
    public AnimationCurve curve;

    /// <summary>
    /// Local writes localPosition, Global writes the world position, and Anchored writes the
    /// RectTransform's anchoredPosition, which keeps only x and y of the Vector3.
    /// </summary>
    public enum AnchorType
    {
        Local,
        Global,
        Anchored
    }

    [Header("Position")]
    public bool ignorePosition = true;
    public AnchorType positionType;
    public UIAnimation.StartEndVector3 animatedPosition;
    public enum AnchorType2
    {
        Local,
        Global
    }

    [Header("Rotation")]
    public bool ignoreRotation = true;
    public AnchorType2 rotationType;
    public UIAnimation.StartEndVector3 animatedRotation;

    [Header("Scale")]
    public bool ignoreScale = true;
    /// <summary>
    /// Both ends start at scale one, so enabling scale alone leaves the size unchanged.
    /// </summary>
    public UIAnimation.StartEndVector3 animatedScale = new UIAnimation.StartEndVector3(Vector3.one);

    [Header("Width Height")]
    public bool ignoreWidthHeight = true;
    public UIAnimation.StartEndVector2 animatedWidthHeight;

    [Header("Alpha (Requires Canvas Group)")]
    public bool ignoreAlpha = true;
    public UIAnimation.StartEndfloat animatedAlpha;

    private RectTransform _rectTransform;
    private CanvasGroup _canvasGroup;
    /// <summary>
    /// These accessors refetch both components whenever their cached value is missing, so a target
    /// without a CanvasGroup triggers a lookup on every alpha access.
    /// </summary>
    private RectTransform rectTransform { get { if (!_rectTransform) GetComponentReferences(); return _rectTransform; } }
    private CanvasGroup canvasGroup { get { if (!_canvasGroup) GetComponentReferences();return _canvasGroup; } }

    [Header("Editor")]
    public bool locked = true;

    void GetComponentReferences()
    {
        _rectTransform = target.GetComponent<RectTransform>();
        _canvasGroup = target.GetComponent<CanvasGroup>();
    }

    public void Animate(float t)
    {
        if (!target) return; //Evalutate if target
        // Refetches on every call, so a target swapped between frames is picked up at once.
        GetComponentReferences();
        if (locked) return;
        // The curve's output becomes the interpolation factor; values outside 0..1 are clamped by
        // Lerp.
        t = curve.Evaluate(t);

        if (!ignorePosition) UpdatePosition(t);
        if (!ignoreRotation) UpdateRotation(t);
        if (!ignoreScale) UpdateScale(t);
        if (!ignoreWidthHeight) UpdateWidthHeight(t);
        if (!ignoreAlpha) UpdateAlpha(t);
    }

    void UpdatePosition(float t)
    {
        switch (positionType)
        {
            case AnchorType.Local:
                target.transform.localPosition = animatedPosition.Evaluate(t);
                break;
            case AnchorType.Global:
                target.transform.position = animatedPosition.Evaluate(t);
                break;
            case AnchorType.Anchored:
                rectTransform.anchoredPosition = animatedPosition.Evaluate(t);
                break;

        }
    }

    void UpdateRotation(float t)
    {
        target.transform.eulerAngles = Vector3.zero;
        target.transform.localEulerAngles = Vector3.zero;

        switch (rotationType)
        {
            case AnchorType2.Local:
                target.transform.localEulerAngles = animatedRotation.Evaluate(t);
                break;
            case AnchorType2.Global:
                target.transform.eulerAngles = animatedRotation.Evaluate(t);
                break;

        }
    }

    void UpdateScale(float t)
    {
        target.transform.localScale = animatedScale.Evaluate(t);
    }

    void UpdateWidthHeight(float t)
    {
        // sizeDelta matches width and height only when the anchors coincide.
        rectTransform.sizeDelta = animatedWidthHeight.Evaluate(t);
    }

    void UpdateAlpha(float t)
    {
        // Without a CanvasGroup on the target, the alpha channel is skipped silently.
        if (canvasGroup) canvasGroup.alpha = animatedAlpha.Evaluate(t);
    }



    public void AssignToStart()
    {
        switch (positionType)
        {
            case AnchorType.Local:
                animatedPosition.start = target.transform.localPosition;
                break;
            case AnchorType.Global:
                animatedPosition.start = target.transform.position;
                break;
            case AnchorType.Anchored:
                animatedPosition.start = rectTransform.anchoredPosition;
                break;
        }

        switch (rotationType)
        {
            case AnchorType2.Local:
                // Unity reports Euler angles in 0..360, so a rotation set as -30 is captured as
                // 330 and later interpolated from there.
                animatedRotation.start = target.transform.localEulerAngles;
                break;
            case AnchorType2.Global:
                animatedRotation.start = target.transform.eulerAngles;
                break;
        }

        animatedScale.start = target.transform.localScale;

        // Width and height are read from the target's RectTransform without a check, while alpha
        // is read only when a CanvasGroup exists.
        animatedWidthHeight.start = rectTransform.sizeDelta;
        if (canvasGroup) animatedAlpha.start = canvasGroup.alpha;
    }

    public void AssignToEnd()
    {
        switch (positionType)
        {
            case AnchorType.Local:
                animatedPosition.end = target.transform.localPosition;
                break;
            case AnchorType.Global:
                animatedPosition.end = target.transform.position;
                break;
            case AnchorType.Anchored:
                animatedPosition.end = rectTransform.anchoredPosition;
                break;
        }

        switch (rotationType)
        {
            case AnchorType2.Local:
                animatedRotation.end = target.transform.localEulerAngles;
                break;
            case AnchorType2.Global:
                animatedRotation.end = target.transform.eulerAngles;
                break;
        }

        animatedScale.end = target.transform.localScale;

        animatedWidthHeight.end = rectTransform.sizeDelta;
        if (canvasGroup) animatedAlpha.end = canvasGroup.alpha;
    }
}
