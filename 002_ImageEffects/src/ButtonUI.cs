/*
 * Turns press, release-over and leave callbacks into calls of a named method on another script,
 * with the behaviour chosen by buttonPressType: fire on release, on press, both, repeatedly while
 * held, as a toggle, or as a tab that fires only while inactive. Material index 0 shows the idle
 * look and 1 the pressed look, and an optional CurveAnimationScale scales forward on press and
 * backward on return to default. The isDisabled flag, set through EnableButton or
 * EnterPressedState, makes every action method return early.
 */
using UnityEngine;
using System.Collections;

public class ButtonUI : MonoBehaviour 
{
    public ButtonPressType buttonPressType = ButtonPressType.onRelease;    
    public delegate void ButtonUIAction();  
	public MonoBehaviour scriptWithMethodToInvoke = null;
	public float invokeDelay;
    public string methodToInvoke = null;

	public Material[] materialStates;

    public float repeatFrequency;

    public AudioClip pressAudioClip;
    private AudioSource pressAudioSource;
    public AudioClip actionAudioClip;
    private AudioSource actionAudioSource;

    private bool buttonActive = false;
	private bool toggleOn = false;

	[HideInInspector][SerializeField]
	private CurveAnimationScale curveAnimationScale;

    public virtual void Awake()
    {
        if(curveAnimationScale == null)
        {
            curveAnimationScale = gameObject.GetComponent<CurveAnimationScale>();
        }

        //if method name is not assigned, set it to this object's name followed by Pressed
        if(string.IsNullOrEmpty(methodToInvoke))
        {
            // Only applies when no name was set, e.g. an object called Play calls PlayPressed;
            // AddButtonMenuMessageID can still replace it later.
            methodToInvoke = gameObject.name + "Pressed";
        }
    }

    private bool isDisabled = false;

	void Start()
	{
        // Sources are created here, so presses before Start find them null and play no clip.
        InitialiseAudio();  
	}
	
	public void ButtonPressed()
    {
        if(isDisabled) { return; }

		if(curveAnimationScale)
		{
			curveAnimationScale.AnimateTransform(CurveDirection.forward);
		}

        switch(buttonPressType)
        {
            // Only shows the pressed look; the action itself runs in ButtonOverRelease when the
            // pointer is released over the button.
            case ButtonPressType.onRelease:
                SetRendererMaterial(1);
                buttonActive = true;

				if(GlobalSounds.inst != null)
				{
                	GlobalSounds.inst.PlaySound("Click", 0.1f);
				}

                break;
            case ButtonPressType.onPress:
                buttonActive = true;
                ButtonActionOnPress();
                break;
            case ButtonPressType.both:
                SetRendererMaterial(1);
                buttonActive = true;
                ButtonActionOnPress();
                break;
            case ButtonPressType.repeat:
                SetRendererMaterial(1);
                buttonActive = true;
                // Started by name so EnterDefaultState can stop it with the same string.
                StartCoroutine("RepeatButton");
                break;
            // The method fires on every press, before the state flips; the material then follows
            // the new state. ButtonNotPressed ignores toggle and tab, so this state persists when
            // the pointer leaves.
            case ButtonPressType.toggle:
                ButtonActionOnPress();
				buttonActive = !buttonActive;

                if(buttonActive)
                {
                    SetRendererMaterial(1);
                }else
                {
                    SetRendererMaterial(0);
                }
                break;
           	case ButtonPressType.tab:
                // A tab fires once and stays active until EnterDefaultState resets it, so further
                // presses do nothing.
                if(!buttonActive)
                {
                    ButtonActionOnPress();
                    buttonActive = true;
                    SetRendererMaterial(1);
                }
                break;
        }

        if(pressAudioSource)
        {
            pressAudioSource.Play();
        }
	}
	
	public void ButtonOverRelease()
    {
        if(isDisabled) { return; }

        switch(buttonPressType)
        {
            case ButtonPressType.onRelease:
                ButtonAction();
                break;
        }
	}

    protected virtual void CallMethod()
    {
        // Calls the method by name on scriptWithMethodToInvoke after invokeDelay seconds.
        scriptWithMethodToInvoke.Invoke(methodToInvoke, invokeDelay);
    }

	public void ButtonNotPressed()
    {
        if(isDisabled || buttonPressType == ButtonPressType.toggle || buttonPressType == ButtonPressType.tab)
        { return; }

        EnterDefaultState();
	}
	
	public void SetRendererMaterial(int materialIndex)
    {
        // Out-of-range indexes are ignored, e.g. with one material SetRendererMaterial(1) changes
        // nothing.
        if(materialStates.Length > materialIndex)
        {
            GetComponent<Renderer>().material = materialStates[materialIndex];
        }
	}

    public void EnterDefaultState()
    {
        buttonActive = false;
        SetRendererMaterial(0);

        if(curveAnimationScale)
        {
            curveAnimationScale.AnimateTransform(CurveDirection.backward);
        }

        //re-enable the button
        EnableButton(true);

        //make sure repeat is off
        StopCoroutine("RepeatButton");
    }

    public void EnterPressedState()
    {
        // Shows the pressed look and disables the button, so every press and release call returns
        // early until EnterDefaultState.
        SetRendererMaterial(1);

        //disable the button
        EnableButton(false);
    }

    /// <summary>
    /// Run the functionality for press on this button.
    /// </summary>
    public void ButtonActionOnPress()
    {
        if(isDisabled) { return; }

        CallMethod();
    }

    /// <summary>
    /// Run the functionality for action on this button.
    /// </summary>
    public void ButtonAction()
    {
        if(isDisabled) { return; }

        CallMethod();

        if(actionAudioSource)
        {
            actionAudioSource.Play();
        }

		if(GlobalSounds.inst != null)
		{
            GlobalSounds.inst.PlaySound("ClickUp", 0.1f);
		}
    }

	public IEnumerator RepeatButton()
    {
        CallMethod();
        // The first repeat waits three periods, e.g. repeatFrequency 0.1 gives 0.3 seconds, then
        // repeats every 0.1 seconds.
        yield return new WaitForSeconds(repeatFrequency * 3);
		
		while(buttonActive)
		{
			yield return new WaitForSeconds(repeatFrequency);

			// Rechecked after each wait because release or disabling can happen during it.
			if(buttonActive && !isDisabled)
			{
				CallMethod();
			}
		}
	}

    /// <summary>
    /// Enable or disable the collider component on this button.
    /// </summary>
    /// <param name="enable">If set to <c>true</c> enable.</param>
    public void EnableButton(bool enable)
    {
        if(GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = enable;
        }

        // The flag is set even when there is no collider.
        isDisabled = !enable;
    }

    /// <summary>
    /// Creates Audio Sources for the assigned press and action clips.
    /// </summary>
    private void InitialiseAudio()
    {
        if(pressAudioClip)
        {
            pressAudioSource = gameObject.AddComponent<AudioSource>();
            pressAudioSource.clip = pressAudioClip;
        }

        if(actionAudioClip)
        {
            actionAudioSource = gameObject.AddComponent<AudioSource>();
            actionAudioSource.clip = actionAudioClip;
        }


    }

	public void OnBecameVisible() 
	{
        // Visibility does not undo EnableButton(false).
        if(!isDisabled && GetComponent<Collider>() != null)
        {
    		gameObject.GetComponent<Collider>().enabled = true;          
        }
	} 
	
	public void OnBecameInvisible() 
	{
        if(GetComponent<Collider>() != null)
        {            
    		gameObject.GetComponent<Collider>().enabled = false;
            
        }
	} 

    public void AddScaleFunctionality()
    {
        curveAnimationScale = gameObject.AddComponent<CurveAnimationScale>();
        curveAnimationScale.RunAnimationScaleWizard(AnimationScaleWizard.buttonScale);
    }

    public bool GetButtonActive()
    {
        return buttonActive;
    }

    /// <summary>
    /// Changes the Pressed method to the PassIDToMenu method of a newly added ButtonIDRouter component.
    /// This ButtonIDRouter will pass the ID of this to a recipient for a response function.
    /// </summary>
    public void AddButtonMenuMessageID()
    {
        ButtonIDRouter router = gameObject.AddComponent<ButtonIDRouter>();

        scriptWithMethodToInvoke = router;
        methodToInvoke = "PassIDToMenu";
    }
}
