/*
 * Shows the menu by playing its intro animations backward toward their first keyframe and hides it
 * by playing them forward to their end. It starts or stops the optional scroller at the same time.
 * The instant variants snap the animations instead of playing them.
 */
using UnityEngine;

public class ExampleLinkedMenu : LinkedMenu
{
	public bool displayAtStart;

	public CurveAnimationTransform[] introAnimations;

	public Scroller scroller;

	private void Start()
	{
		if (displayAtStart)
		{
			Display();
		}
	}

	public override void MenuElementInteraction(int elementIndex)
	{
		// A null scroller counts as not moved, so a menu without one completes on any interaction.
		if (scroller == null || !scroller.HasScrollerMoved())
		{
			MenuComplete(elementIndex);
		}
	}

	protected override void DisplayMenu()
	{
		foreach (CurveAnimationTransform introAnimation in introAnimations)
		{
			introAnimation.AnimateTransform(CurveDirection.backward);
		}
		if (scroller != null)
		{
			scroller.StartScroller();
		}
	}

	public void InstantDisplay()
	{
		foreach (CurveAnimationTransform introAnimation in introAnimations)
		{
			introAnimation.SnapToStart();
		}
		if (scroller != null)
		{
			scroller.StartScroller();
		}
	}

	protected override void HideMenu()
	{
		foreach (CurveAnimationTransform introAnimation in introAnimations)
		{
			introAnimation.AnimateTransform(CurveDirection.forward);
		}
		if (scroller != null)
		{
			scroller.StopScroller();
		}
	}

	public void InstantHide()
	{
		foreach (CurveAnimationTransform introAnimation in introAnimations)
		{
			introAnimation.SnapToEnd();
		}
		if (scroller != null)
		{
			scroller.StopScroller();
		}
	}
}
