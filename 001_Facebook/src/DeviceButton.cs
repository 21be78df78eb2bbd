/*
 * Lets a hardware key fire the attached Button's click. Update polls Escape for Back and the Menu
 * key for Menu, then invokes onClick; None never fires. With oneTimePress set, the first firing
 * disables the Button and later presses are skipped until Reactivate is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class DeviceButton : MonoBehaviour {

    public enum DeviceButtonListenTo { None, Menu, Back };

    private Button button;

    public DeviceButtonListenTo calledBy;
    private bool pressed;

    public bool oneTimePress = true;

    private void Awake()
    {
        button = GetComponent<Button>();
    }

    public void Reactivate()
    {
        pressed = false;
        button.enabled = true;
    }

    void Update()
	{
        if(!button)
        {
            return;
        }

        // Checked before the switch, so a spent one-time button ignores keys even though Update
        // keeps running.
        if (oneTimePress && pressed)
        {
            return;
        }
		
		switch (calledBy)
		{
		case DeviceButtonListenTo.Back:
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				button.onClick.Invoke();
				if (oneTimePress)
				{
                    pressed = true;
                    button.enabled = false;
				}
			}
			break;
		case DeviceButtonListenTo.Menu:
			if (Input.GetKeyDown(KeyCode.Menu))
			{
				button.onClick.Invoke();
				if (oneTimePress)
				{
                    pressed = true;
                    button.enabled = false;
				}
            }
			break;
		}
	}
}
