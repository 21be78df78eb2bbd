/*
 * Logs which of three options was pressed, ignoring presses while the scroller reports it has
 * moved.
 */
using UnityEngine;

public class ExampleOptionsMenu : ExampleLinkedMenu
{
	public void Option1Pressed()
	{
		if (!scroller.HasScrollerMoved())
		{
			Debug.Log("Option 1 pressed");
		}
	}

	public void Option2Pressed()
	{
		if (!scroller.HasScrollerMoved())
		{
			Debug.Log("Option 2 pressed");
		}
	}

	public void Option3Pressed()
	{
		if (!scroller.HasScrollerMoved())
		{
			Debug.Log("Option 3 pressed");
		}
	}
}
