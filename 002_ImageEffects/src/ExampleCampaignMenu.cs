/*
 * Ignored once the scroller has moved; element 0 completes the menu, and others log a chapter and
 * hide all menus.
 */
using UnityEngine;

public class ExampleCampaignMenu : ExampleLinkedMenu
{
	public override void MenuElementInteraction(int elementIndex)
	{
		if (!scroller.HasScrollerMoved())
		{
			if (elementIndex == 0)
			{
				MenuComplete(elementIndex);
				return;
			}
			Debug.Log("User wishes to load chapter " + elementIndex);
			menuNavigation.HideAllMenus();
		}
	}
}
