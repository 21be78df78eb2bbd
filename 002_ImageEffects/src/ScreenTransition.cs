using UnityEngine;

public class ScreenTransition : MonoBehaviour 
{
	public static ScreenTransition inst;		//the instance of the screen transition

	private MaterialColorTransition mct;		//the mct
	
	void Awake()
	{
		//the material color transition is our MaterialColorTransition local component
		mct = GetComponent<MaterialColorTransition>();
		
		//if there is no instance
		if(inst == null)
		{
			//define the instance as this
			inst = this;
		}
		
		//snap the color to the lowest alpha color
		mct.SnapToLowestAlphaColor();
	}
	
	//transition the color to the highest alpha color
	public void FadeIn()
	{
		mct.TransitionToHighestAlphaColor();
	}
	
	//transition the color to the highest alpha color
	public void FadeIn(float transitionTime)
	{
		// The time is stored on the fader, so it also applies to every later fade.
		mct.transitionTime = transitionTime;
		FadeIn();
	}
	
	//transition the color to the lowest alpha color
	public void FadeOut()
	{
		mct.TransitionToLowestAlphaColor();
	}
	
	//transition the color to the lowest alpha color
	public void FadeOut(float transitionTime)
	{
		mct.transitionTime = transitionTime;
		FadeOut();
	}
	
	//snap to the highest alpha color and then fade to the lowest alpha color
	public void Flash()
	{
		mct.SnapToHighestAlphaColor();
		// The snap must come first so the fade always starts from full alpha.
		mct.TransitionToLowestAlphaColor();
	}
	
	//set the alpha to the highest alpha value
	public void InstantDisplay()
	{
		mct.SnapToHighestAlphaColor();
	}
	
	//get transition time
	public float GetTransitionTime()
	{
		return mct.transitionTime;
	}
}
