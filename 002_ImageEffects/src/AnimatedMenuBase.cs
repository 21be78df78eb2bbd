/*
 * Shows and hides a menu through its curve animations, an optional colour group and an optional
 * parent object, either animated or instantly. Start snaps to displayed and then to hidden, so
 * each curve begins at its end and the parent is inactive, and only then plays the display
 * animation if displayOnStart is set.
 */
using UnityEngine;

/// <summary>
/// Provides functionality for menu elements. These elements must contain curve animations and are only active when the menu is displayed.
/// </summary>
public abstract class AnimatedMenuBase : MenuBase
{				
    public bool displayOnStart;
	public GameObject guiParent;
	public CurveAnimationTransform[] cats;
	public MaterialColorTransitionGroup mctg;
	
	
	void Start ()
	{
		InstantDisplayMenu();
        InstantHideMenu();
		
		if(displayOnStart)
		{
			DisplayMenu();
		}
	}

    /// <summary>
    /// Curves run backward here and forward in HideMenu, mirroring InstantDisplayMenu snapping to
    /// their start and InstantHideMenu to their end. HideMenu leaves guiParent active.
    /// </summary>
    protected override void DisplayMenu()
    {
		if(guiParent != null)
		{
			guiParent.active = true;
		}
	
        for(int i = 0; i < cats.Length; i ++)
        {
            cats[i].AnimateTransform(CurveDirection.backward);
        }

		if(mctg != null)
		{
			mctg.TransitionToHighestAlphaColor();
		}
    }

    protected override void HideMenu()
    {
        for(int i = 0; i < cats.Length; i ++)
        {
            cats[i].AnimateTransform(CurveDirection.forward);
        }

		if(mctg != null)
		{
			mctg.TransitionToLowestAlphaColor();
		}
    }
	
	public virtual void InstantHideMenu()
	{
		for(int i = 0; i < cats.Length; i ++)
        {
            cats[i].SnapToEnd();
        }
	
		if(guiParent != null)
		{
			guiParent.active = false;
		}
	}
	
	public virtual void InstantDisplayMenu()
	{
		if(guiParent != null)
		{
			guiParent.active = true;
		}
	
		for(int i = 0; i < cats.Length; i ++)
        {
            cats[i].SnapToStart();
        }

		// Reaches this object and its children, and raises no error when nothing handles it.
		BroadcastMessage("PlaceOnScreen", SendMessageOptions.DontRequireReceiver);
	}
}
