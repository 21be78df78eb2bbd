using UnityEngine;

/// <summary>
/// How far the finger (mouse) has travelled since the touch began, in pixels. Read it from
/// LateUpdate, after this has updated for the frame.
/// </summary>
public class TouchDistance : MonoBehaviour {

	public static TouchDistance inst;

	TouchDistanceState	touchDistanceState;
	Vector2				touchStartPos;
	Vector2				touchDistance;

	void Awake() {
		if (inst == null) {
			inst = this;
		}
	}

	void Update() {
		if (Input.GetMouseButtonDown(0) || (touchDistanceState == TouchDistanceState.notTouched && Input.GetMouseButton(0))) {
			touchDistanceState = TouchDistanceState.touched;
			touchStartPos = Input.mousePosition;
		}

		if (touchDistanceState == TouchDistanceState.touched) {
			if (Input.GetMouseButton(0)) {
				touchDistance = (Vector2)Input.mousePosition - touchStartPos;
			} else {
				// The last distance is kept after release until the next touch.
				touchDistanceState = TouchDistanceState.notTouched;
			}
		}
	}

	// Share of the screen width and height, e.g. 100 px across a 1000 px wide screen gives 0.1.
	public Vector2 GetTouchDistanceAsScreenPercentage() {
		return new Vector2(touchDistance.x / Screen.width, touchDistance.y / Screen.height);
	}

	// At a ratio of 50 pixels to a unit, 100 px gives 2 units.
	public Vector2 GetTouchDistanceToWorldDistance(int pixelToWorldUnitRatio) {
		return touchDistance / pixelToWorldUnitRatio;
	}
}
