using UnityEngine;

/// <summary>
/// Desc:		Defines a finger touch area, you can attach this with scripts like the scroller.
/// 			Preview on Play to see where you have marked your touch area.  Area will be written on screen.
/// 			
/// Usage:		1) Attach this to a gameObject
/// 			2) Specify your x, y, width and height that wll be within the defined touchArea variables
/// 			3) Play/previous to see where you defined this touch area on the screen
/// </summary>
[ExecuteInEditMode]
public class TouchArea : MonoBehaviour {

	Rect 		screenTouchArea;																// The preview of the rectangle of the touch area.  Use IsInsideTouchArea to determine whether a finger is in it.
	bool		touchAreaPreview = false;														// Whether the touch area is in preview mode or not.
	/// <summary>
	/// Normalized to the screen with the origin at the top left. The default covers the full
	/// screen.
	/// </summary>
	public Rect	touchArea = new Rect(0f, 0f, 1f, 1f);											// Define a touch area in normalized x, y, width and height.

	void Awake() {
		CalculateScreenTouchArea();																// Just calculate the area.
	}

	public void CalculateScreenTouchArea() {													// Calculated the screenTouchArea from the normal touch area preview.
		// Uses the screen size at call time. It is computed only in Awake and TogglePreview, so a
		// resolution change needs another call.
		float x = Screen.width * touchArea.x; 
		float y = Screen.height * touchArea.y; 
		float width = Screen.width * touchArea.width; 
		float height = Screen.height * touchArea.height; 

		screenTouchArea = new Rect(x, y, width, height);
	}

	public bool IsInsideTouchArea(Vector2 touch) {												// Returns true if the finger is inside the touch area.
		// Input.mousePosition has its origin at the bottom left, while the area uses GUI top-left
		// coordinates.
		touch = new Vector2(touch.x, Screen.height-touch.y);										// Normalize the y so it calculated properly.

		// Comparisons are strict, so a touch exactly on an edge, such as x = 0 with the default
		// area, is outside.
		if (touch.x > screenTouchArea.x &&
			touch.x < screenTouchArea.x + screenTouchArea.width &&
			touch.y > screenTouchArea.y &&
			touch.y < screenTouchArea.y + screenTouchArea.height) {
			return true;			
		}

		return false;
	}

	public bool IsMousePosInsideTouchArea() {													// Input.mousePosition can be used interchangeably with Input.GetTouch(0) on editor.
		return IsInsideTouchArea(Input.mousePosition);
	}

	// Debug function.  Shows a box on the touch area.
	public void TogglePreview() {
		CalculateScreenTouchArea();
		touchAreaPreview = !touchAreaPreview;
	}
	
	public void StopPreview() {
		touchAreaPreview = false;
	}

	public bool IsPreviewEnabled() {
		return touchAreaPreview;
	}

	public Rect GetScreenTouchArea() {
		return screenTouchArea;
	}

	void OnGUI() {
		if (touchAreaPreview) {
			// GUI space shares the top-left origin, so the box lines up with the hit test.
			GUI.Box(screenTouchArea, "This is a preview of the touch area on " + gameObject.name);
		}
	}
}
