using UnityEngine;

public class TouchAcceleration : MonoBehaviour {

	public static TouchAcceleration inst;

	TouchAccelerationState 	touchAccelerationState;
	Vector2[]				touchSamples;
	int						totalTouchSamples = 10;

	void Awake() {
		// Only the first instance becomes the shared one. Later instances sample for themselves
		// only.
		if (inst == null) {
			inst = this;
		}

		touchSamples = new Vector2[totalTouchSamples];
	}

	void Update() {
		if (touchAccelerationState == TouchAccelerationState.idle && Input.GetMouseButton(0)) {
			StartTouch();
		}

		// Samples are kept after release, so the speed can still be read once the finger lifts.
		if (touchAccelerationState == TouchAccelerationState.touched && !Input.GetMouseButton(0)) {
			EndTouch();
		}
	}

	void FixedUpdate() {										// This must be fixed updated so that we will get a constant sampling rate.  This means that touching for a longer time would imply that speed is moving slower.
		if (touchAccelerationState == TouchAccelerationState.touched && Input.GetMouseButton(0)) {
			RecordTouchSample();
		}
	}

	void StartTouch() {
		touchAccelerationState = TouchAccelerationState.touched;

		touchSamples = new Vector2[totalTouchSamples];					// Flush out the previous recordings
		
		for (int i = 0; i < touchSamples.Length; i++) {
			// Prefilled with the current position so a fresh touch reports zero speed until real
			// samples arrive.
			touchSamples[i] = Input.mousePosition;							// Prefill up with the current mouse pos
		}
	}

	void EndTouch() {
		touchAccelerationState = TouchAccelerationState.idle;
	}

	void RecordTouchSample() {
		// Sliding window: the oldest sample is dropped and the newest goes last.
		for (int i = 0; i < totalTouchSamples - 1; i++) {
			touchSamples[i] = touchSamples[i + 1];
		}

		touchSamples[totalTouchSamples - 1] = Input.mousePosition;
	}

	public Vector2 GetTouchAcceleration() {
		Vector2	totalDistances = new Vector2();

		// The differences cancel to last minus first. With x going from 100 to 190 this gives 90,
		// divided by the 9 steps gives 10 px per fixed step.
		for (int i = 0; i < totalTouchSamples - 1; i++) {
			totalDistances  = new Vector2(totalDistances.x + (touchSamples[i + 1].x - touchSamples[i].x), 
										  totalDistances.y + (touchSamples[i + 1].y - touchSamples[i].y) );
		}


		Vector2 	averageDistance = new Vector2(totalDistances.x / (totalTouchSamples - 1), 
											   totalDistances.y / (totalTouchSamples - 1));

		return averageDistance;
	}
}
