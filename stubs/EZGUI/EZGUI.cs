// Stand-in for EZ GUI (Above and Beyond Software): the text sprite and the control interfaces the menu kit names. Nothing is drawn.
using UnityEngine;

public interface IUIObject
{
}

public interface IEZDragDrop
{
}

public class SpriteText : MonoBehaviour
{
	// The text as the inspector sets it; Text reads and writes the same value.
	public string text = "";

	// Widest the text may run before it wraps, in world units; 0 means no limit.
	public float maxWidth;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
