using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A menu that can been linked to other menus. Use this menu as a means of providing a user with a linear graph of menus. The graph has to start with a Linked Menu that this Menu has
/// reference to. This class provides the hide and display functionality.
public abstract class LinkedMenu : MenuBase
{			
	[SerializeField]
	private List<LinkedMenu> childMenus;
	
	public MenuNavigation menuNavigation;	
	
	protected abstract override void DisplayMenu();
	
	protected abstract override void HideMenu();

	public abstract override void MenuElementInteraction(int elementIndex);
		
    /// <summary>
    /// Notify the menu navigation system that the menu is complete and that a branch has been selected according to intiger value.
    /// </summary>
    /// <param name="branchSelected">Branch selected.</param>
	public void MenuComplete(int branchSelected)
	{
		Hide();
		menuNavigation.DisplayNextMenu(branchSelected);
	}

    /// <summary>
    /// No branch is selected here. This is used for backward navigation through the menu system.
    /// </summary>
    public void MenuComplete()
    {
        Hide();
    }

    /// <summary>
    /// Returns the linked menu based on index.
    /// </summary>
    /// <returns>The linked menu.</returns>
    /// <param name="index">Index.</param>
    public LinkedMenu GetLinkedMenu(int index)
    {
        // Unlike the other accessors this does no null check, so an unset list throws here.
        return childMenus[index];
    }

    /// <summary>
    /// Returns the List of child menus.
    /// </summary>
    /// <returns>The child menus.</returns>
    public List<LinkedMenu> GetChildMenus()
    {
        ListNullCheck();
        
        return childMenus;
    }

    /// <summary>
    /// Sets the child menus list.
    /// </summary>
    /// <param name="inLinkedMenus">In linked menus.</param>
    public void SetChildMenus(List<LinkedMenu> inLinkedMenus)
    {
        childMenus = inLinkedMenus;
    }

    /// <summary>
    /// Adds the list of child menus.
    /// </summary>
    /// <param name="newLinkedMenu">New linked menu.</param>
    public void AddChildLinkedMenu(LinkedMenu newLinkedMenu)
    {
        ListNullCheck();
        childMenus.Add(newLinkedMenu);
    }

    /// <summary>
    /// Removes a child menu.
    /// </summary>
    /// <param name="index">Index.</param>
    public void RemoveChildLinkedMenu(int index)
    {    
        // Does no null check, so this throws when the list has never been set.
        childMenus.RemoveAt(index);
    }

    /// <summary>
    /// Make sure the list is populated.
    /// </summary>
    private void ListNullCheck()
    {
        if(childMenus == null)
        {
            childMenus = new List<LinkedMenu>();
        }
    }
}
