using UnityEngine;
using System.Collections;

//this is for battery / stamina / versionNumber / error readouts in-game

public class GUIPopup : MenuBase 
{	
 	/// <summary>
 	/// The forward direction hides the popup and backward shows it, so the curve's end is the
 	/// hidden pose.
 	/// </summary>
 	public CurveAnimationTransform curveAnimationTransform;				//the animation transform that will be used to show or hide the popup. it should just have one far-out-of-the-way position for hiding and one onscreen position for showing
 	public SpriteText spriteText; 										//the spritetext class
 	
	private MaterialColorTransition backdropMaterialColorTransition;		//the material color transition class that will be used in fading the backdrop alpha layer
	
	public MenuBackdrop backdrop;					//if we have a backdrop, define that here
	public bool queueTimedPopupCalls;
	
	protected override void DisplayMenu()			//function for displaying the popup
	{			
		curveAnimationTransform.AnimateTransform(CurveDirection.backward);			//animate the object
		
		//if there is a backdrop object
		if(backdrop != null)
		{
			//display it
			backdrop.Display();
		}	
	}
	
	public void Display(string displayText)			//display with string text
	{
		ChangeText(displayText);												//change the text
		Display();																//display the object
	}
	
	public void DisplayTimed(float timeToDisplay)	//if we want to show the object for a certain time only
	{
		// Reuses the current text, so the timed show keeps what is already displayed.
		DisplayTimed(spriteText.Text,timeToDisplay);							//change the object text and then show the object for a certain amount of time
	}
	
	public void DisplayTimed(string displayText, float timeToDisplay)	//function for changing displaying the object with different text and poping it back up after a few seconds
	{
		StartCoroutine(DisplayOnTimer(displayText,timeToDisplay));			//the coroutin that will display the popup for a certain amount of time
	}
	
	/// <summary>
	/// Waits until any current showing has fully hidden, then shows; overlapping calls queue up
	/// this way.
	/// </summary>
	IEnumerator DisplayOnTimer(string displayText, float timeToDisplay)
	{
		//while the object is not hidden
		while(!GetIsHidden())
		{
			//wait
			yield return new WaitForSeconds(0f);
		}
		
		//display the object with display text
		Display(displayText);
		
		//wait the defined amount of time
		yield return new WaitForSeconds(timeToDisplay);
		
		//hide the object
		Hide();
	}

	//display the object instantly
	public void InstantDisplay()
	{
		// The start is the shown pose, the opposite of the forward direction that hides.
		curveAnimationTransform.SnapToStart();									//snap the curveanimationtransform to the start position 
		
		//if this object has a backdrop
		if(backdrop != null)
		{
			// Both the collider and renderer must be present on the backdrop, or this throws.
			backdrop.GetComponent<Collider>().enabled = true;							//enable the backdrop colliders
			backdrop.GetComponent<Renderer>().enabled = true;						//enable the backdrop renderer
			backdropMaterialColorTransition = backdrop.GetComponent<MaterialColorTransition>();
		}
		
		if(backdropMaterialColorTransition != null)
		{
			backdropMaterialColorTransition.SnapToHighestAlphaColor();				//snap the backdrop to the highest alpha color
		}
	}
	
	
	
	protected override void HideMenu()		//function for hiding the popup
	{						
		curveAnimationTransform.AnimateTransform(CurveDirection.forward);			//animate the object
		
		//if this object has a backdrop
		if(backdrop != null)
		{
			backdrop.Hide();														//hide the backdrop
		}	
	}
	
	//hiding the object instantly
	public void InstantHide()
	{
		// Leaves the backdrop alpha unchanged and only turns it off.
		curveAnimationTransform.SnapToEnd();							//snap the curveanimationtransform to the end
		
		//if this object has a backdrop
		if(backdrop != null)
		{
			backdrop.GetComponent<Collider>().enabled = false;					//disable the backdrop colliders
			backdrop.GetComponent<Renderer>().enabled = false;					//disable the backdrop renderer
		}
	}
	
	
	public void ChangeText(string updatedText)	//change the spritetext
	{
		spriteText.Text = updatedText;														//change the spritetext text
	}
	
	public float GetTransitionTime()	//get the time that the popup has to transition / appear
	{
		return curveAnimationTransform.GetAnimationLength();					//= to the total length of the curveanimationtransform
	}
	
	public bool GetIsMoving()	//get if the popup is moving
	{
		if(curveAnimationTransform.GetCurveDirection() == CurveDirection.frozen)	//if the curvedirection is frozen / not moving
		{
			return false;															//then it is not moving
		}
		else
		{
			return true;															//otherwise it is moving
		}
	}
	
	public bool GetIsHidden()	//gets if the object is hidden
	{
		float time = curveAnimationTransform.GetAnimationTimer();		//get the time of the curveanimationtransform
		// Exact float equality, so it counts as hidden only once the timer is held at the full
		// length and stopped.
		if(time == curveAnimationTransform.GetAnimationLength() && !GetIsMoving())	//if the time is equal to the animation length and it is not moving
		{
			return true;												//then it is hidden
		}
		else
		{
			return false;												//otherwise it is visible
		}
		
	}
}
