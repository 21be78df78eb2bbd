using UnityEngine;

/// <summary>
/// This is designed to be added as a component directly to a button. It directs calls to menus and passes itself in through them for identification.
public class ButtonIDRouter : MonoBehaviour
{
	public int id;
	public MenuBase menuMessageRecipient;
	
	/// <summary>
	/// Passes this ButtonRouter to the assigned menu. The menu then uses this as a means of identifying this button.
	/// </summary>
	public void PassIDToMenu()		
	{					
		// A missing recipient only logs a warning, so a button pressed without a recipient does
		// nothing.
		if(menuMessageRecipient == null)
		{
			Debug.LogWarning("Menu message recipient on " + gameObject.name + " is null");
		}
		else
		{
			// Sends only the integer id; the receiving menu tells buttons apart by id alone.
			menuMessageRecipient.MenuElementInteraction(id);
		}
	}
	
	public MenuBase GetRecipient()
	{
		return menuMessageRecipient;
	}
	
	public int GetID()
	{
		return id;
	}
	
	public void SetID(int inID)
	{
		id = inID;
	}
				
}
