/*
 * A component that animates its own transform, like UIAnimator, but owns its playback through an
 * AnimationPlayer. Each frame the player is advanced first; while it reports animating, its timer
 * is eased through the player's curve and written to position, rotation, scale, RectTransform size
 * and CanvasGroup alpha. OnValidate applies the pose at the player's current timer, and the public
 * playback methods hand straight to the player.
 */
using UnityEngine;

public class UISelfAnimator : MonoBehaviour {

    [Header("Animation")]
    public bool playAutomatically;
    /// <summary>
    /// This component reads only timer, animating and curve from the player.
    /// </summary>
    public AnimationPlayer anim;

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

    void GetComponentReferences()
    {
        if (!_rectTransform) _rectTransform = GetComponent<RectTransform>();
        if (!_canvasGroup) _canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Autoplay begins in Start, so it runs after every Awake in the scene.
    /// </summary>
    void Start ()
    {
        if (playAutomatically) anim.Play();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The player advances before the pose is written, so each frame shows that frame's timer.
        // While it is not animating, nothing is written and manual transform changes stay in
        // place.
        anim.Update();
        if (anim.animating) Animate(anim.timer);
    }

    void Animate (float t)
    {
        // Example: with a curve returning t squared, timer 0.5 becomes 0.25, so an alpha running
        // from 0 to 1 reads 0.25.
        t = anim.curve.Evaluate(t);

        UpdatePosition(t);
        UpdateRotation(t);
        UpdateScale(t);
        UpdateWidthHeight(t);
        UpdateAlpha(t);
    }


    /// <summary>
    /// Any inspector edit reapplies the pose at the player's current timer, moving the object even
    /// when only playback settings changed.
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
    /// The parameterless overloads read the player's timer rather than a separate preview value.
    /// </summary>
    void UpdatePosition()
    {
        UpdatePosition(anim.curve.Evaluate(anim.timer));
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
                // Anchored mode needs a RectTransform, and it is read here without the check used
                // for size and alpha.
                rectTransform.anchoredPosition = animatedPosition.Evaluate(t);
                break;

        }
    }

    void UpdateRotation()
    {
        UpdateRotation(anim.curve.Evaluate(anim.timer));
    }

    void UpdateRotation(float t)
    {
        transform.eulerAngles = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;

        switch(rotationType)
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
        UpdateScale(anim.curve.Evaluate(anim.timer));
    }

    void UpdateScale(float t)
    {
        transform.localScale = animatedScale.Evaluate(t);
    }

    void UpdateWidthHeight()
    {
        UpdateWidthHeight(anim.curve.Evaluate(anim.timer));
    }

    void UpdateWidthHeight(float t)
    {
        // The guard skips the size step on objects with a plain Transform.
        if (rectTransform) rectTransform.sizeDelta = animatedWidthHeight.Evaluate(t);
    }

    void UpdateAlpha()
    {
        UpdateAlpha(anim.curve.Evaluate(anim.timer));
    }

    void UpdateAlpha(float t)
    {
        if (canvasGroup) canvasGroup.alpha = animatedAlpha.Evaluate(t);
    }
    


    /// <summary>
    /// Captures the current pose into every start value, in the selected position and rotation
    /// spaces; size and alpha are taken only when their components exist.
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
                // Anchored position is two-dimensional, so the stored z is 0.
                animatedPosition.start = rectTransform.anchoredPosition;
                break;
        }

        switch(rotationType)
        {
            case AnchorType2.Local:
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
    /// Same capture as AssignToStart, filling the end values instead.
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

        switch(rotationType)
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

    /// <summary>
    /// The playback methods only forward; the pose follows on the next Update in which the player
    /// reports animating.
    /// </summary>
    public void Play()
    {
        anim.Play();
    }

    public void PlayReverse()
    {
        anim.PlayReverse();
    }

    public void Rewind()
    {
        anim.Rewind();
    }

    public void Forward()
    {
        anim.Forward();
    }

    public void Stop()
    {
        anim.Stop();
    }

    /// <summary>
    /// Moves the timer only; no pose is written here, so OnValidate or an animating Update must
    /// apply it.
    /// </summary>
    public void SetTimerToStart()
    {
        anim.SetTimerToStart();
    }

    public void SetTimerToEnd()
    {
        anim.SetTimerToEnd();
    }


}
