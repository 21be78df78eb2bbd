using UnityEngine;

/// <summary>
/// A manager that concerns itself with updating the current state of each button. THe default state for a button being not hit.
/// </summary>
public class ButtonUIManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; the last manager to wake replaces any earlier one.
    /// </summary>
    public static ButtonUIManager inst;

    public UnityEngine.Camera[] cameras;
    public UnityEngine.LayerMask cullingMask;
	
	private int currentCamInUse;

    private bool buttonHit = false;
    private bool overHitButton = false;
    private ButtonUI currentButton;
    private int buttonInstanceID;

    public void Awake()
    {
        inst = this;
    }
			
	public void Start()
	{
		buttonInstanceID = -1;
		// -1 for both fields means no button is tracked and every camera is searched.
		currentCamInUse = -1;
	}

    public void DropAllButtonLinks()
    {
        //forget current button
        if(currentButton)
        {
            // Lets the dropped button return to its default state before it is forgotten.
            currentButton.ButtonNotPressed();
            currentButton = null;
        }

        //forget values
        buttonHit = false;
        overHitButton = false;
        buttonInstanceID = -1;
		currentCamInUse = -1;
    }

    void OnDisable()
    {
        DropAllButtonLinks();
    }

    public void Update()
    {
        //start checking once a button is pressed
        if(Input.GetMouseButtonDown(0)) 
        {
            CheckForButtonHit();
        }

        //once a button is hit, check for release or held and update staet
        //if button hold is broken, check for release of mouse, respirct release over passed
        if(buttonHit)                          
        {
            // Runs each frame while a press is held to track whether the pointer is still over the
            // pressed button.
            CheckForButtonHit();

            if (Input.GetMouseButtonUp(0))              
            {
                buttonHit = false;
                if (overHitButton)
                {
                    // The release only counts when the pointer is over the same button that was
                    // pressed.
                    currentButton.ButtonOverRelease();
                }
				
                DropAllButtonLinks();
            }
        }
    }
	
	public void CheckForButtonHit()
	{		
        Vector2 cameraLoopRange = new Vector2(0, cameras.Length);
		
		if(currentCamInUse > -1)
		{
            // Once a press has started, only the camera that found the button is searched.
            cameraLoopRange = new Vector2(currentCamInUse, currentCamInUse + 1);
		}
		
        for(int i = (int)cameraLoopRange.x; i < cameraLoopRange.y; i ++)
		{
			Ray ray = cameras[i].ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, float.PositiveInfinity, cullingMask) ) 
			{
				//initial button hit
				if(!buttonHit)
				{
					ButtonUI pressedButton = hit.collider.gameObject.GetComponent<ButtonUI>();

					if(pressedButton)
					{
						if(pressedButton.buttonPressType == ButtonPressType.onPress)
						{
							// Clears any earlier tracking before an onPress button fires straight
							// away.
							DropAllButtonLinks();
						}

						buttonHit = true;
						overHitButton = true;
						currentButton = pressedButton;
						buttonInstanceID = hit.collider.gameObject.GetInstanceID();
						currentButton.ButtonPressed();		
						currentCamInUse = i;
						// Ends the camera loop once a button is found.
						i = cameras.Length;
					}										
				}
				
				
				//second hit is on the same button, which means it has been released
				if(buttonHit && !overHitButton && buttonInstanceID == hit.collider.gameObject.GetInstanceID() )
				{
					overHitButton = true;
					currentButton.ButtonPressed();
				}
				//failed second hit is not on the same button
				if(buttonHit && buttonInstanceID != hit.collider.gameObject.GetInstanceID())
				{
					overHitButton = false;
					currentButton.ButtonNotPressed();
				}
				
				// Any hit ends the camera loop, so nearer cameras in the array have priority.
				i = (int)cameraLoopRange.y;
			}else
			{
				// A miss with every camera leaves the button unpressed but still tracked, so it
				// can be pressed again if the pointer returns.
				if(overHitButton )
				{								
					overHitButton = false;
					currentButton.ButtonNotPressed();
				}
				
			}
		}
	    
	}		
	
	public bool IsButtonPressed()
	{
		return buttonHit;
	}	
}
