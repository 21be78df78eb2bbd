using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps a stack of visited LinkedMenus; the last entry is the menu on screen.
/// </summary>
public class MenuNavigation : MonoBehaviour 
{
	public LinkedMenu firstMenu;
	
	public ShowHideObject backButtonShowHide;
	public bool hideBackButtonOnFirstMenu = false;
	
	public bool displayAtStart = false;

	private List<LinkedMenu> navigatedMenus;

	void Awake()
	{
        navigatedMenus = new List<LinkedMenu>();
		// The stack always starts with the first menu, so going back never goes past it.
		PushMenu(firstMenu);
		
		backButtonShowHide.InstantHide();
	}

	void Start()
	{
		if(firstMenu == null)
		{
			Debug.LogError("You need to assign a first menu on object - " + gameObject.name + ", script - MenuNavigation");
		}
		
		HideAllMenus();
		
		if(displayAtStart)
		{		
			DisplayFirstMenu();	
		}	
	}

	public void DisplayFirstMenu()
	{
        firstMenu.Display();

        if(hideBackButtonOnFirstMenu)
        {
            backButtonShowHide.Hide();
        }else
        {
            backButtonShowHide.Display();
        }

	}
	

	public void DisplayLastMenu()
	{
		// Throws if the stack is empty, as it is after ClearNavigatedList.
		navigatedMenus[navigatedMenus.Count - 1].Display();		
	}
	
	public void HideAllMenus()
	{
		for(int i = 0; i < navigatedMenus.Count; i ++)
		{
			navigatedMenus[i].Hide();
		}

        backButtonShowHide.Hide();
	}
	
	public void ClearNavigatedList()
	{	
		HideAllMenus();
		
		// After clearing, DisplayNextMenu pushes firstMenu again when it finds the stack empty.
		navigatedMenus = new List<LinkedMenu>();		
	}

	public void PushMenu(LinkedMenu linkedMenu)
	{
		navigatedMenus.Add(linkedMenu);
	}	
	
	public void DisplayNextMenu(int branchSelected)
	{
		if(navigatedMenus.Count == 0)
		{
			PushMenu(firstMenu);
		}
		
		LinkedMenu lastLinkedMenu = navigatedMenus[navigatedMenus.Count - 1];
		
		lastLinkedMenu.Hide();
		
		// branchSelected must be a valid index into the current menu's child list.
		LinkedMenu newLinkedMenu = lastLinkedMenu.GetLinkedMenu(branchSelected);
		
		newLinkedMenu.Display();
		PushMenu(newLinkedMenu);
		
		backButtonShowHide.Display();				
	}
	
    /// <summary>
    /// In the case hide back button on first is checked, this will take the navigated menus stack and hide the last item before removing it from the stack. It will also hide the back button
    /// if not hiding on first back button, it hides the back button when there are no more items in the stack
    public void DisplayPreviousMenu()
    {
        if(hideBackButtonOnFirstMenu)
        {
            // In this mode the first menu is never popped and stays on the stack.
            if(navigatedMenus.Count > 1)
            {
                navigatedMenus[navigatedMenus.Count-1].Hide();
                navigatedMenus.RemoveAt(navigatedMenus.Count-1);
                navigatedMenus[navigatedMenus.Count-1].Display();
            }

            if(navigatedMenus.Count == 1)
            {
                backButtonShowHide.Hide();
            }
        }else
        {
            // In this mode the first menu can be popped too, which leaves the stack empty and
            // hides the back button.
            if(navigatedMenus.Count > 0)
            {
                navigatedMenus[navigatedMenus.Count-1].Hide();
                navigatedMenus.RemoveAt(navigatedMenus.Count-1);
            }
            
            if(navigatedMenus.Count > 0)
            {
                navigatedMenus[navigatedMenus.Count-1].Display();
            }else
            {
                backButtonShowHide.Hide();
            }
        }
    }
}
