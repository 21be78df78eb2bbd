using UnityEngine;

public class InterpretTouchDistAccel : MonoBehaviour {

	public int		pixelToWorldUnitRatio = 1024;
	public float	valueDamping = 1f;
	public bool 	reverseFingerDirection;
	public bool		clampValue = true;
	public float	decelerationDampingPercentage = 0.1f;
	public float	initialAccelerationForce = 0.5f;
	public bool 	stopOnTouch;

	bool			slowDownTouch;
	Vector2			slowDownTouchTarget;
	Vector2 		thisTouchValue;
	Vector2 		totalTouchValue;
	Vector2			currentValue;
	Vector2			afterTouchAcceleration;
	bool			initialTouchValid;
	TouchArea		touchArea;

	void Awake() {
		touchArea = GetComponent(typeof(TouchArea)) as TouchArea;
	}

	void LateUpdate() {

		// End touch
		if (Input.GetMouseButtonUp(0)) {
			// On release the drag is folded into the total first. Momentum then starts from a
			// clean per-touch value.
			AppendCurrentValue();
			StartAcceleration();
			if (stopOnTouch)
				slowDownTouch = false;
		}

		// Determine a touch started, as opposed to when it ended
		if (Input.GetMouseButtonDown(0)) {
			// A touch that starts outside the area ignores both the drag and the momentum that
			// follows.
			initialTouchValid = true;
			if (touchArea != null) {
				initialTouchValid = touchArea.IsMousePosInsideTouchArea();
			}
		}

		if (Input.GetMouseButtonDown(0) && stopOnTouch == true) {
			slowDownTouch = true;
		}
			
		// On touch
		if (Input.GetMouseButton(0)) {
			if (initialTouchValid == true) {
				InterpretTouch();
			}

		// When touch has ended
		} else {
			// Every frame without a touch, the momentum shrinks by decelerationDampingPercentage
			// (10% by default) and is added to the total.
			if (initialTouchValid == true) {
				Accelerate();
			}
		}

		// Slow down
		if (slowDownTouch == true) {
			// Pulls the total back toward the smoothed value at twice the damping rate, holding
			// the value still under a resting finger.
			totalTouchValue = Vector2.Lerp( totalTouchValue, currentValue, Time.deltaTime * (valueDamping * 2f) );				// Slow speed is double damping
			
			if (thisTouchValue.magnitude > 0.1f) {																				// When the user actually touches, then we resume normal speed again.
				slowDownTouch = false;
			}
		}

		UpdateCurrentValue();
	}

	void UpdateCurrentValue() {
		// Smoothing: the output moves a damping-by-frame-time fraction toward the target each
		// frame.
		currentValue = Vector2.Lerp(currentValue, 	totalTouchValue + thisTouchValue, 	valueDamping * Time.deltaTime);
	}

	void AppendCurrentValue() {
		totalTouchValue += thisTouchValue;
		thisTouchValue = new Vector2(0f, 0f);				// Reset this touch
		
		// With clamping, each axis of the total stays within 0 to 1.
		if (clampValue == true) {
			totalTouchValue = new Vector2(
							Mathf.Clamp(totalTouchValue.x, 0f, 1f),
							Mathf.Clamp(totalTouchValue.y, 0f, 1f) );
		}
	}

	void InterpretTouch() {
		// See where the finger was touched as compared to the initial touch
		thisTouchValue = TouchDistance.inst.GetTouchDistanceToWorldDistance(pixelToWorldUnitRatio);

		// Invert the finger result if selected
		if (reverseFingerDirection == true) {
			thisTouchValue = new Vector2(-thisTouchValue.x, -thisTouchValue.y);
		}
	}

	// Initial acceleration values
	void StartAcceleration() {
		// Get the acceleration
		afterTouchAcceleration = TouchAcceleration.inst.GetTouchAcceleration() * initialAccelerationForce;

		// Invert the finger result if selected
		if (reverseFingerDirection == true) {
			afterTouchAcceleration = new Vector2(-afterTouchAcceleration.x, -afterTouchAcceleration.y);
		}
	}

	// Refine deceleration
	void Accelerate() {
		afterTouchAcceleration = Vector2.Lerp(afterTouchAcceleration, Vector2.zero, decelerationDampingPercentage);
		// Momentum is in pixels per sample. At 1024 pixels per unit, 51.2 adds 0.05.
		thisTouchValue += afterTouchAcceleration / pixelToWorldUnitRatio;

		AppendCurrentValue();
	}

	public Vector2 GetCurrentValue() {
		return currentValue;
	}
}
