using UnityEngine;

/// <summary>
/// A simple menu base class that requires Display and Hide functionality.
/// </summary>
public abstract class MenuBase : MonoBehaviour
{
    public event System.Action HideEvent;
    public event System.Action CompleteEvent;

    /// <summary>
    /// Public facing Display method that calls the DisplayMenu method.
    /// </summary>
    public void Display()
    {
        DisplayMenu();
    }

    /// <summary>
    /// Public facing Hide method that calls the HideMenu method. It invokes a HideEvent.
    /// </summary>
    public void Hide()
    {
        // HideEvent is raised before HideMenu runs, so listeners see the menu still in its
        // displayed state.
        if (HideEvent != null)
        {
            HideEvent();
        }

        HideMenu();
    }

    /// <summary>
    /// CompleteEvent fires first, then the normal hide path, which raises HideEvent too.
    /// </summary>
    public void MenuComplete()
    {
        if(CompleteEvent != null)
        {
            CompleteEvent();
        }

        Hide();
    }


    protected abstract void DisplayMenu();
    protected abstract void HideMenu();

	/// <summary>
	/// If the menu has functionality when it is active, that might be stopped, then these wiull be used to enable or disable menu interaction.
	/// </summary>
	public virtual void StopFunctionality(){}
	public virtual void StartFunctionality(){}
	
	/// <summary>
	/// Allows the element to report back with a mneu element id.
	/// </summary>
	/// <param name="menuElementID">Menu element I.</param>
	public virtual void MenuElementInteraction(int menuElementID){}
}
