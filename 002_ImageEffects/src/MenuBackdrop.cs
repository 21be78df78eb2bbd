using UnityEngine;

public class MenuBackdrop : MenuBase 
{
	private MaterialColorTransition mct;		//the material color transition within this class
	private Collider thisCollider;		//the collider on this object
	
	void Awake()
	{
		//initialize mct and collider
		mct = GetComponent<MaterialColorTransition>();
		thisCollider = GetComponent<Collider>();

		//if there is a collider, then disable the collider since the backdrop is not visible
		if(thisCollider != null)
		{
			// Starts hidden so clicks are not caught by an invisible backdrop.
			thisCollider.enabled = false;
		}
		
		//if there is a material color transition, snap it to the lowest alpha color
		if(mct != null)
		{
			mct.SnapToLowestAlphaColor();
		}
	}
	
	//when called to display
	protected override void DisplayMenu()
	{
		//if there is a collider, then enable the collider since the backdrop is visible now
		if(thisCollider != null)
		{
			// The collider is on before the fade starts, so input is blocked during fade in.
			thisCollider.enabled = true;
		}
		
		//if the mct is defined
		if(mct != null)
		{
			//fade the backdrop to highest alpha color
			mct.TransitionToHighestAlphaColor();
		}
		else
		{
			//otherwise, there is no fading, so just make the backdrop visible
			GetComponent<Renderer>().enabled = true;
		}
	}
	
	//instantly display the object, no fading involved
	public void InstantDisplay()
	{
		//if there is a collider, then enable the collider since the backdrop is visible now
		if(thisCollider != null)
		{
			thisCollider.enabled = true;
		}
		
		//if the mct is defined
		if(mct != null)
		{
			//snap the backdrop to highest alpha color
			mct.SnapToHighestAlphaColor();
		}
		
		//make the backdrop visible
		GetComponent<Renderer>().enabled = true;
	}
	
	
	//when called to hide
	protected override void HideMenu()
	{
		//if there is a collider, then disable the collider since the backdrop is now hidden
		if(thisCollider != null)
		{
			// The collider is off at once, while a fader may still be fading out.
			thisCollider.enabled = false;
		}
		
		//if the mct is defined
		if(mct != null)
		{
			//fade the backdrop to lowest alpha color
			mct.TransitionToLowestAlphaColor();
		}
		else
		{
			//otherwise, there is no fading, so just make the backdrop hidden
			GetComponent<Renderer>().enabled = false;
		}
	}
	
	//instantly hide the object, no fading involved
	public void InstantHide()
	{
		//if there is a collider, then disable the collider since the backdrop is now hidden
		if(thisCollider != null)
		{
			thisCollider.enabled = false;
		}
		
		//make the backdrop hidden
		GetComponent<Renderer>().enabled = false;
	}
}
