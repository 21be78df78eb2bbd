using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SuperButton : Selectable,
                      IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler {

    [Serializable]
    /// <summary>
    /// Function definition for a button click event.
    /// </summary>
    public class ButtonClickedEvent : UnityEvent {}

    /// <summary>
    /// Zero turns off hold tracking. held then stays false, so holdVal returns 0 and never divides
    /// by zero.
    /// </summary>
    [Tooltip("Leave at 0 for no hover functionality")]
    public float holdDuration;

    [HideInInspector]
    public float heldDuration;
    [HideInInspector]
    public bool held;

    // Event delegates triggered by pointer interaction.
    [SerializeField]
    private ButtonClickedEvent m_OnDown = new ButtonClickedEvent();
    [SerializeField]
    private ButtonClickedEvent m_OnUp = new ButtonClickedEvent();
    [SerializeField]
    private ButtonClickedEvent m_OnEnter = new ButtonClickedEvent();
    [SerializeField]
    private ButtonClickedEvent m_OnExit = new ButtonClickedEvent();

    /// <summary>
    /// Not serialized, so hold listeners can only be added from code.
    /// </summary>
    private ButtonClickedEvent m_OnHold = new ButtonClickedEvent();

    private bool allowUpEvent = true;

    protected SuperButton()
    {}

    #region EventHandlers

    /// <summary>
    /// UnityEvent that is triggered when this Selectable is pressed down.
    /// </summary>
    public ButtonClickedEvent onDown
    {
        get { return m_OnDown; }
        set { m_OnDown = value; }
    }

    /// <summary>
    /// UnityEvent that is triggered when this Selectable is pressed and released.
    /// </summary>
    public ButtonClickedEvent onUp
    {
        get { return m_OnUp; }
        set { m_OnUp = value; }
    }

    /// <summary>
    /// UnityEvent that is triggered when the pointer enters this Selectable.
    /// </summary>
    public ButtonClickedEvent onEnter
    {
        get { return m_OnEnter; }
        set { m_OnEnter = value; }
    }

    /// <summary>
    /// UnityEvent that is triggered when the pointer leaves this Selectable.
    /// </summary>
    public ButtonClickedEvent onExit
    {
        get { return m_OnExit; }
        set { m_OnExit = value; }
    }

    /// <summary>
    /// UnityEvent that is triggered when this Selectable is held down for holdDuration.
    /// </summary>
    public ButtonClickedEvent onHold
    {
        get { return m_OnHold; }
        set { m_OnHold = value; }
    }

    /// <summary>
    /// This function is called when the user presses the button down.
    /// This detects a press, but not a release.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if(!Checks(eventData))
        {
            return;
        }

        m_OnDown.Invoke();

        // A press starts the hold timer only when holdDuration is nonzero. It also re-allows the
        // release event that a completed hold suppressed.
        if (holdDuration != 0)
        {
            heldDuration = 0;
            held = true;
            allowUpEvent = true;
        }
    }

    /// <summary>
    /// This function is called when the user releases the button.
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        // After a hold has fired, the release that ends that press raises no onUp.
        if (!allowUpEvent) return;

        if (!Checks(eventData))
        {
            return;
        }

        m_OnUp.Invoke();

        if (holdDuration != 0)
        {
            heldDuration = 0;
            held = false;
        }
    }


    /// <summary>
    /// This function is called when the user hovers over the button.
    /// </summary>
    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);

        if (!Checks(eventData))
        {
            return;
        }

        m_OnEnter.Invoke();
    }

    /// <summary>
    /// This function is called when the user stops hovering over the button.
    /// </summary>
    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);

        if (!Checks(eventData))
        {
            return;
        }

        m_OnExit.Invoke();
    }

    /// <summary>
    /// Fires onHold once per press. Clearing held stops Update from counting further.
    /// </summary>
    public void OnPointerHover()
    {
        m_OnHold.Invoke();
        heldDuration = 0;
        held = false;
        allowUpEvent = false;
    }

    #endregion

    public float holdVal
    {
        get
        {
            // The 1.01 factor lets the bar reach full just before the hold fires. For example, 1s
            // of a 2s hold gives 0.505, and from about 1.98s it clamps to 1.
            return (held) ? Mathf.Clamp01(heldDuration / holdDuration * 1.01f) : 0;
        }
    }

    [SerializeField]
    private bool Checks(PointerEventData eventData)
    {
        // Return if button pressed is not left
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return false;
        }

        // Return if the button is inactive or not interactable
        if ( !(this.IsActive() && IsInteractable()))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Function called when this Selectable receives a submit event.
    /// </summary>
    public virtual void OnSubmit(BaseEventData eventData)
    {
        if (!this.IsActive() || !IsInteractable())
        {
            return;
        }

        // if we are in keyboard mode, there will be Update calls
        // we want to override those and stay in the submitted state
        DoStateTransition(SelectionState.Pressed, false);
        StartCoroutine(OnFinishSubmit());
    }

    private IEnumerator OnFinishSubmit()
    {
        // Uses unscaled time, so the pressed look still ends when timeScale is 0.
        var fadeTime = colors.fadeDuration;
        var elapsedTime = 0f;

        while (elapsedTime < fadeTime)
        {
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        // Restores the look for the state the button is in after the fade.
        DoStateTransition(currentSelectionState, false);
    }

    void Update()
    {
        if (!held)
            return;

        // check for held event
        heldDuration += Time.unscaledDeltaTime;
        if (heldDuration >= holdDuration)
        {
            OnPointerHover();
        }

    }
}
