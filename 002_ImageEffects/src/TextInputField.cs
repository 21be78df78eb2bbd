/*
 * Opens the on-screen keyboard and copies its text into a SpriteText each frame. When the keyboard
 * reports done, it raises ClosedKeyboardEvent with the final text and disables itself until
 * Display is called again.
 */
using UnityEngine;

public class TextInputField : MonoBehaviour 
{
    public SpriteText	inputSpriteText;

	private TouchScreenKeyboard	keyboard;
	private bool				isLocked = false;
	
	public event TextInputAction ClosedKeyboardEvent;
	public delegate void TextInputAction(string inputText);
    
    public void Display()
	{
		// While locked, no new keyboard opens, but the component is still enabled and keeps
		// polling any earlier keyboard.
		if (isLocked == false)
			keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        
        enabled = true;
    }
    
	void Update()
	{
		UpdateInputText();
	}
	
    private void UpdateInputText() 
	{
        if (keyboard != null) {
            // The text is copied only when it differs, so the SpriteText is not reassigned every
            // frame.
            if (keyboard.active && inputSpriteText.text != keyboard.text) {
                inputSpriteText.Text = keyboard.text;
            }
            
            if (keyboard.done == true) {
                ClosedKeyboard();
				enabled = false;
            }
        }
    }

	public void ClosedKeyboard() 
	{
		// The event is null when nothing has subscribed.
		if (ClosedKeyboardEvent != null) {
			ClosedKeyboardEvent(inputSpriteText.text);
		}
	}

	public string GetInputString() 
	{
		return inputSpriteText.text;
	}

	public bool IsDisplayingKeyboard() 
	{
		if (keyboard != null) {
			return keyboard.active;
		}

		return false;
	}

	public void LockKeyboard(bool locked) 
	{
		isLocked = locked;
	}

	public void SetDisplayString(string s) 
	{
		inputSpriteText.Text = s;
	}
}
