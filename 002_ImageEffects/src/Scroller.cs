using UnityEngine;

/// <summary>
/// Scroller
/// 
/// Description:
/// Scrolling features that you can apply to any gameObject.
/// 
/// Instructions:
/// 1) Create a scroll area that will serve as the touch input area via the TouchArea script.
/// 2) Attach this script to an empty gameObject and add in your scroll nodes as children to it.
/// 3) Create an anchor empty gameobject and designate it in this script (alternatively this script will create one for you on Awake()).
/// 4) Now attach a touch area script, or alternatively use the default full-screen one.
/// </summary>

[ExecuteInEditMode]
public class Scroller : MonoBehaviour {
	public bool 	runAtStart; // Starts the pay immediately.
	public bool 	isTimescaleIndependent; // Set to TRUE if you want to engage the use of TimescaleIndependent.
	public Transform		anchor; // Anchor that moves within given area.
	public bool  alwaysCenterNearestNode = false;
	float  targetPosition;
	public Transform[] 	nodes;						// Transform containers that the can zero the anchor in on via scroll actions.
	public Vector2	 	manualScrollLimits;	// Where you can set the scroll boundaries manually if you're using nodes.  When you have no nodes, theses values will be used for the boundaries.
	Vector2 scrollLimits;
	public float 			centerLerpSpeed = 10;
	public float 			buttonPressThresholdFromCenter = 0.1f;
	public TouchArea		touchArea;
	public int 				pixelToWorldUnitRatio = 50;						// The ratio of pixel : world units.  For example, a ratio of 200:1 means that 200 pixels on the screen are 1 unit in the world space.
	public float 			initialAccelerationMultiply = 2f;
	public float 			decelerationDamping = 1.0f;
	public ScrollDirection	scrollDirection;
	public AudioClip		onSlideAudioClip;
		
	ScrollerState			scrollState;
	Vector3 				startAnchorPos;					// Records the anchor position when the finder first hit the touch. 
	Vector2					afterTouchAcceleration;
	float					afterTouchLerpTimer = 0f;
	float					minAccelToForceNextTarget = 3f;
	float					deceleration;

	void Awake() {
		// Initialize if there are no touch area available.
		if (touchArea == null) {
			touchArea = gameObject.GetComponent(typeof(TouchArea)) as TouchArea;											// Attempt to get the touch script if it is attached to this parent.
			if (touchArea == null) {
				touchArea = gameObject.AddComponent(typeof(TouchArea)) as TouchArea;										// If there are no touch script attached, then add one.
			}
		}

		// If no anchor is attached, create one.
		if (anchor == null) {																				// Determine if there an anchor reference.  If not, create one.
			GameObject anchorObject = new GameObject();																// Create an empty game object to act as an anchor. 
			GameObject thisAnchorObject = Instantiate(anchorObject, transform.position, transform.rotation);
			Destroy(anchorObject);
			anchor = thisAnchorObject.transform;
			anchor.transform.parent = transform;
			anchor.name = gameObject.name + " anchor";
		}

		// Scroll limits
		CalculateScrollLimits();
	}

	void Start() {
		if (onSlideAudioClip != null) {																		// When the audio clip isn't null, the scroller will play the clip when touch sliding.
			if (gameObject.GetComponent(typeof(AudioSource)) as AudioSource == null) {						// Create an audio source if it doesn't exist.
				AudioSource audioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
				audioSource.playOnAwake = false;
			}
		}
		// Without runAtStart, touches are ignored until StartScroller is called.
		if (runAtStart == true) 
			scrollState = ScrollerState.awaitingInput;
	}

	void ChangeScrollerState(ScrollerState inScrollerState) {
		// Idle disables the component, so LateUpdate stops running. Any later state change turns
		// it back on.
		if (inScrollerState == ScrollerState.idle) {														// Disable this component if the state is idle.
			enabled = false;
		} else {																							// Else enable the component so that it can update.
			enabled = true;
		}

		switch (inScrollerState) {
			case ScrollerState.lerpingToTargetPos:
				// Compares against the previous state, so this must run before scrollState is
				// assigned below. The clip plays when lerping starts from any state except
				// touched, or when the swipe speed on the scroll axis is above
				// minAccelToForceNextTarget.
				if (scrollState != ScrollerState.touched || Mathf.Abs( TouchAcceleration.inst.GetTouchAcceleration()[ (int)scrollDirection] ) > minAccelToForceNextTarget) {
					if (onSlideAudioClip != null) {															// Play an audio clip as an normal tumbler wheel.
						GetComponent<AudioSource>().clip = onSlideAudioClip;
						GetComponent<AudioSource>().Play();
					}
				}
				break;
		}

		scrollState = inScrollerState;
	}

	void LateUpdate() {
		// Start touch
		if (scrollState == ScrollerState.awaitingInput || scrollState == ScrollerState.afterTouch || scrollState == ScrollerState.lerpingToTargetPos) {	// Only allow touch via these conditions for every frame.
			if (Input.GetMouseButtonDown(0)) {																// Detect start of touch.
				if (touchArea != null) {
					if (touchArea.IsInsideTouchArea(Input.mousePosition)) {
						StartScrolling();
					}
				} else {
					StartScrolling();
				}
			}
		}
			
		// On touch
		if (scrollState == ScrollerState.touched || scrollState == ScrollerState.userScrolling) {
			if (Input.GetMouseButton(0)) {																	// Detect when gui is being touched.
				// Check to see if user is scrolling, or just touching.
				if (scrollState == ScrollerState.touched) {													// If the state is just in touched, we need to check to see if the user has slid passed the threshold yet.
					// The finger must travel more than 0.001 of the screen on the scroll axis
					// before a touch counts as a drag. While it stays below that, HasScrollerMoved
					// is false and IsValidButtonTouch can pass.
					if (Mathf.Abs(TouchDistance.inst.GetTouchDistanceAsScreenPercentage()[(int)scrollDirection]) > 0.001f) {
						ChangeScrollerState(ScrollerState.userScrolling);
					}
				} 
					
				// Control the inner anchor
				if (scrollDirection == ScrollDirection.horizontal) {
					// The anchor follows the finger as an offset from startAnchorPos. At a ratio
					// of 50, a 100 px drag moves it 2 units.
					anchor.localPosition = new Vector3(TouchDistance.inst.GetTouchDistanceToWorldDistance(pixelToWorldUnitRatio).x + startAnchorPos.x, 
					                                         anchor.localPosition.y, anchor.localPosition.z);
				} else {
					anchor.localPosition = new Vector3(anchor.localPosition.x, 
					                                         TouchDistance.inst.GetTouchDistanceToWorldDistance(pixelToWorldUnitRatio).y + startAnchorPos.y, anchor.localPosition.z);
				}

				
				
			}
										
			// When user has lifted finger
			else {						
				UserLiftedFinger();
			}
		}

		// Apply after touch acceleration when user has lifted finger
		if (scrollState == ScrollerState.afterTouch || scrollState == ScrollerState.afterTouchThenEnd) {									// After the user lifted finger, we apply the recorded acceleration to the movement.
			Vector2 frameStep;
			if (isTimescaleIndependent == true) {																		// Use the unscaled timer.
				// Momentum is a velocity in units per second, so one frame's step is velocity
				// times frame time.
				frameStep = afterTouchAcceleration * TimescaleIndependent.inst.deltaTime;
			} else {
				frameStep = afterTouchAcceleration * Time.deltaTime;
			}
			anchor.localPosition = new Vector3(anchor.localPosition.x + frameStep.x, 
			                                         anchor.localPosition.y + frameStep.y, anchor.localPosition.z); 

			// Apply decceleration damping.
			afterTouchAcceleration = Vector2.Lerp(afterTouchAcceleration, Vector2.zero, afterTouchLerpTimer);
			afterTouchLerpTimer += deceleration * (isTimescaleIndependent ? TimescaleIndependent.inst.deltaTime : Time.deltaTime);

			// Check the distance between the last position of the notch and it's new position.  If it has moved beyond the notches, we can then stop the movement and lerp it to the nearest notch.
			if (anchor.localPosition != KeepWithinLimits(anchor.localPosition)) {												// Keep within the limits when scrolling is done.
				LerpToNearestNode();
			}
				
			ReachedTargetCheck();
		}

		// Lerping to target position
		if (scrollState == ScrollerState.lerpingToTargetPos || scrollState == ScrollerState.lerpToTargetThenEnd)
		{
			// X lerp
			if (scrollDirection == ScrollDirection.horizontal)
			{
				// The anchor closes a fixed fraction of the remaining gap each frame. At 60 fps
				// and a speed of 10 that is about a sixth, so it never arrives exactly without the
				// snap below.
				anchor.localPosition = new Vector3( Mathf.Lerp(anchor.localPosition.x, targetPosition, (isTimescaleIndependent ? TimescaleIndependent.inst.deltaTime : Time.deltaTime) * centerLerpSpeed), 
				                                   anchor.localPosition.y, anchor.localPosition.z);
			} else {
				anchor.localPosition = new Vector3( anchor.localPosition.x, Mathf.Lerp(anchor.localPosition.y, targetPosition, (isTimescaleIndependent ? TimescaleIndependent.inst.deltaTime : Time.deltaTime) * centerLerpSpeed), 
				                                   anchor.localPosition.z); 
			}

			// Trim the X if we are close enough to target pos.
			if (Mathf.Abs(anchor.localPosition[(int)scrollDirection] - targetPosition) < 0.01f) 
			{
				if (scrollDirection == ScrollDirection.horizontal) {
					anchor.localPosition = new Vector3(targetPosition, anchor.localPosition.y, anchor.localPosition.z);
				} else {
					anchor.localPosition = new Vector3(anchor.localPosition.x, targetPosition, anchor.localPosition.z);
				}
			}

			ReachedTargetCheck();
		} 
	}

	// Start scroller to the awaiting input state.  If scroller is not started, one cannot interact with the it.
	public void StartScroller() {
		ChangeScrollerState(ScrollerState.awaitingInput);
	}

	// Stop the final movement of the anchor.  Returns anchor to zero state.
	public void StopScroller() {
		if (scrollState == ScrollerState.afterTouch) {											// We will apply the lerping to end when we finish the acceleration movement.
			ChangeScrollerState(ScrollerState.afterTouchThenEnd);
		} else if (nodes.Length > 0) {															// Lerp to nearest node then end the scroller if there are any nodes.
			LerpToNearestNode();
			ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);
		} else {																				// No acceleration or target pos.  Stop immediately.
			ChangeScrollerState(ScrollerState.idle);
		}
	}

	// Detect when we've reached the destination, and then set our state appropriately.
	void ReachedTargetCheck() {
		if (scrollState == ScrollerState.lerpingToTargetPos || scrollState == ScrollerState.lerpToTargetThenEnd) {
			if (Mathf.Abs(anchor.localPosition[(int)scrollDirection] - targetPosition) < 0.01f) {
				if (scrollDirection == ScrollDirection.horizontal) {
					anchor.localPosition = new Vector3(targetPosition, anchor.localPosition.y, anchor.localPosition.z);	// Finally snap the anchor to the node as a last precaution to avoid the micro continuity of movement. 
				} else {
					anchor.localPosition = new Vector3(anchor.localPosition.x, targetPosition, anchor.localPosition.z);
				}
							
				if (scrollState == ScrollerState.lerpToTargetThenEnd) {
					ChangeScrollerState(ScrollerState.idle);
				} else {
					ChangeScrollerState(ScrollerState.awaitingInput);
				}
			}
		}

		if (scrollState == ScrollerState.afterTouch || scrollState == ScrollerState.afterTouchThenEnd) {
			// Momentum ends once the speed on the scroll axis falls below 0.01 units per second.
			if (Mathf.Abs(afterTouchAcceleration[(int)scrollDirection]) < 0.01f) { 
				if (scrollState == ScrollerState.afterTouch) {																// Whether to end the script, or to wait for more touch input.
					ChangeScrollerState(ScrollerState.awaitingInput);
				} 
				
				if (scrollState == ScrollerState.afterTouchThenEnd) {
					ChangeScrollerState(ScrollerState.idle);
				}
				
			}
		}
	}

	// Start the features of the scroller.
	public void StartScrolling() {
		ChangeScrollerState(ScrollerState.touched);																			// Planning to scroll.

		// Captured once per touch. Every drag frame is measured from this point, not from the
		// previous frame.
		startAnchorPos = anchor.localPosition;																				// Remember the position of the anchor when the finger first hit the touch.
	}

	// When user lifted finger, we have the option of applying acceleration, or lerping to the nearest node.  You can toggle this in the 'alwaysCenterNearestNode' variable.
	void UserLiftedFinger() {
		if (alwaysCenterNearestNode) {
			LerpToNearestNode();
		} else {
			ApplyAcceleration();
		}
	}

	// Record acceleration that the user performed on the finger via the swiping motion.
	void ApplyAcceleration() {
		ChangeScrollerState(ScrollerState.afterTouch);

		afterTouchAcceleration = TouchAcceleration.inst.GetTouchAcceleration() * initialAccelerationMultiply;
		// Computed from the initial speed, so faster swipes glide longer. With damping 1 and speed
		// 20, the timer gains 0.05 per second. A zero speed gives infinity, which Lerp clamps, so
		// motion stops on the next frame.
		deceleration = decelerationDamping / Mathf.Abs(afterTouchAcceleration[(int)scrollDirection]);
		afterTouchLerpTimer = 0f;

		// The cross-axis velocity is zeroed only after deceleration has been taken from the scroll
		// axis.
		if (scrollDirection == ScrollDirection.horizontal) {
			afterTouchAcceleration = new Vector2(afterTouchAcceleration.x, 0);
		} else {
			afterTouchAcceleration = new Vector2(0, afterTouchAcceleration.y);
		}
	}

	// Snap the anchor to the beginning of the node.
	public void SnapToStart() {
		if (scrollDirection == ScrollDirection.horizontal) 
			anchor.localPosition = new Vector3(scrollLimits[0], anchor.localPosition.y, anchor.localPosition.z);
		
		if (scrollDirection == ScrollDirection.vertical)
			anchor.localPosition = new Vector3(anchor.localPosition.x, scrollLimits[0], anchor.localPosition.z);
	}

	// Lerp the anchor to the nearest node
	public void LerpToNearestNode() {
		if (scrollState == ScrollerState.afterTouchThenEnd) {			// There are two lerp states that the target lerp can be used by: the finger pulled state, and the timeout cutoff stop state.  Use the right state depending on what we have finished.
			ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);
		} else {
			ChangeScrollerState(ScrollerState.lerpingToTargetPos);
		}

		// Anchor coordinates are the negatives of node local positions. If the anchor is outside
		// the limits, the target is the nearest limit. Otherwise a node is picked from the last
		// swipe.
		targetPosition = KeepWithinLimits(anchor.localPosition)[(int)scrollDirection];

		if (targetPosition == anchor.localPosition[(int)scrollDirection])	// Target position and anchor position is identical, that means the scroller is within the limits.  Move it to the next node then.
			targetPosition = GetNodePosClosestToStartWorldPos();
	}

	// Get the node that is nearest to the anchor.
	public int GetNearestNode() {
		// With no nodes this returns 0, so callers that index nodes with the result need at least
		// one node.
		int 	closestNode = 0;

		if (nodes.Length > 0) {
			for (int i = 1; i < nodes.Length; i++) {
				if (GetNodeDistanceFromAnchor(i) < GetNodeDistanceFromAnchor(closestNode)) {
					closestNode = i;
				}
			}
		}

		return closestNode;
	}

	// Lerp the anchor to the specific node and then stop the scroller when finished.
	public void LerpToNodeThenEnd(int nodeIndex) {
		ChangeScrollerState(ScrollerState.lerpToTargetThenEnd);					// Time the scroller to end right after reaching it's target is via the lerpToTargetThenEnd timer.
		// Negated to match the anchor's coordinate convention.
		targetPosition = -nodes[nodeIndex].localPosition[(int)scrollDirection];
	}

	// Checks the wanted position to see if it is within the limits, otherwise it will automatically set the x and/or y to fit the boundary.
	Vector3 KeepWithinLimits(Vector3 wantedPosition) {
		if (scrollDirection == ScrollDirection.horizontal) {
			if (wantedPosition.x > scrollLimits[0]) {
				wantedPosition = new Vector3(scrollLimits[0], wantedPosition.y, wantedPosition.z);
			}
			if (wantedPosition.x < scrollLimits[1]) {
				wantedPosition = new Vector3(scrollLimits[1], wantedPosition.y, wantedPosition.z);
			}
		}

		if (scrollDirection == ScrollDirection.vertical) {
			if (wantedPosition.y < scrollLimits[0]) {
				wantedPosition.y = scrollLimits[0];
			}
			if (wantedPosition.y > scrollLimits[1]) {
				wantedPosition.y = scrollLimits[1];
			}
		}

		return wantedPosition;
	}

	// Returns true when a position is inside the scroll limits.
	bool IsWithinLimits(Vector3 position) {
		if (position == KeepWithinLimits(position)) {
			return true;
		}
										
		return false;
	}

	// Find the node position that is nearest to where the user finger started dragging.
	float GetNodePosClosestToStartWorldPos() {
		// Determine which node is closer to the cursor player movement.
		int 	closestNode = 0;
		Vector2	accel = new Vector2();

		// While touched, accel stays zero, so the nearest node is chosen.
		if (scrollState != ScrollerState.touched) {												// You can't retrtieve the last touch acceleration when you are in touch state.
			accel = TouchAcceleration.inst.GetTouchAcceleration();
		}

		if (!IsWithinLimits(anchor.localPosition))												// When the scroller is outside of the limits, we will move it to the closest limiter regardless if the user had a momentum.
			return -KeepWithinLimits(anchor.localPosition)[(int)scrollDirection];
	
		
		// A swipe below -minAccelToForceNextTarget picks the first node, in scan order, that lies
		// beyond the anchor's node coordinate. If no node matches, it stays on the nearest node.
		if (accel[(int)scrollDirection] < -minAccelToForceNextTarget) {															// User had a directive momentum, so we find the node that is after the current node.
			if (scrollDirection == ScrollDirection.horizontal) {
				for (int i = 1; i < nodes.Length; i++) {
					if (nodes[i].localPosition[(int)scrollDirection] > -anchor.localPosition[(int)scrollDirection]) {
						return -nodes[i].localPosition[(int)scrollDirection];
					}
				}
			} else {
				for (int i = nodes.Length - 1; i > -1; i--) {
					if (nodes[i].localPosition[(int)scrollDirection] > -anchor.localPosition[(int)scrollDirection]) {
						return -nodes[i].localPosition[(int)scrollDirection];
					}
				}
			}
		} else if (accel[(int)scrollDirection] > minAccelToForceNextTarget) {													// The the previous node that is after the current node.
			if (scrollDirection == ScrollDirection.horizontal) {
				for (int i = nodes.Length - 1; i > -1; i--) {
					if (nodes[i].localPosition[(int)scrollDirection] < -anchor.localPosition[(int)scrollDirection]) {
						return -nodes[i].localPosition[(int)scrollDirection];
					}
				}
			} else {
				for (int i = 1; i < nodes.Length; i++) {
					if (nodes[i].localPosition[(int)scrollDirection] < -anchor.localPosition[(int)scrollDirection]) {
						return -nodes[i].localPosition[(int)scrollDirection];
					}
				}
			}
		} else {																												// Neither, so we just find closest scroller.
			return -nodes[GetNearestNode()].localPosition[(int)scrollDirection];
		}

		// Reached only when a strong swipe finds no node in its direction.
		return -nodes[GetNearestNode()].localPosition[(int)scrollDirection];
	}

	// Determine the distance between the anchor and the node.
	float GetNodeDistanceFromAnchor(int nodeIndex) {
		// The anchor is negated so it can be compared in node space.
		return Mathf.Abs(-anchor.localPosition[(int)scrollDirection] - nodes[nodeIndex].localPosition[(int)scrollDirection]);
	}

	// Retrieve the state of the scroller.
	public ScrollerState GetState() {
		return scrollState;
	}

	// Retrieve the boolean whether the scroller is awaiting input or doing something.
	public bool IsScrollerActive() {
		if (scrollState == ScrollerState.idle || scrollState == ScrollerState.awaitingInput) {
			return false;
		}

		return true;
	}

	// Reset the scroller to the initialized settings.
	public void ResetScroller() {
		SnapToNode(0);
		ChangeScrollerState(ScrollerState.idle);
	}

	// Snap the anchor to a node as soon as possible.
	public void SnapToNode(int nodeIndex) {
		switch(scrollDirection) {
			case ScrollDirection.horizontal:
				anchor.localPosition = new Vector3(-nodes[nodeIndex].localPosition.x, anchor.localPosition.y, anchor.localPosition.z);
				break;
			case ScrollDirection.vertical:
				anchor.localPosition = new Vector3(anchor.localPosition.x, -nodes[nodeIndex].localPosition.y, anchor.localPosition.z);
				break;
		}
	}

	// Returns a boolean for whether the scroller thinks it has moved, usually via touch interaction
	public bool HasScrollerMoved() {
		if (scrollState == ScrollerState.touched || scrollState == ScrollerState.awaitingInput || scrollState == ScrollerState.idle) {
			return false;
		}

		return true;
	}

	// When you touch a button, you must register the touch point when the scroller is awaiting input.  However, if you drag your finger, it wouldn't classify as a button press.
	public bool IsValidButtonTouch(int buttonIndex) {
		if (scrollState == ScrollerState.touched || scrollState == ScrollerState.awaitingInput) {
			// A fixed tolerance of 1 world unit on the scroll axis.
			if (Mathf.Abs(anchor.localPosition[(int)scrollDirection] + nodes[buttonIndex].localPosition[(int)scrollDirection]) < 1f) { 	// Let's the threshold of 1f for center for now without justifying with scene and camera sizes.
				return true;
			}
		}

		return false;
	}

	// Gets you a percentage of the scroller position relative to your scrollLimits.x and scrollLimits.y
	public float GetScrollerPercentage() {
		float t = anchor.localPosition[(int)scrollDirection];
		// Example: limits (0, -10) with the anchor at -5 gives 0.5.
		if (scrollLimits.y - scrollLimits.x == 0) {
			return 0;										// Prevent divide by 0.
		}

		return (t - scrollLimits.x) / (scrollLimits.y - scrollLimits.x);
	}

	// Sets the scroller position via a percentage relative to your scrollLimits.x and scrollLimits.y
	public void SetScrollerPercentage(float percentage) {
		// The inverse of GetScrollerPercentage: 0.5 with limits (0, -10) targets -5.
		targetPosition = (scrollLimits.y - scrollLimits.x) * percentage + scrollLimits.x;
		ChangeScrollerState(ScrollerState.lerpingToTargetPos);
	}

	// Retrieve the current scrollLimits.
	public Vector2 GetScrollLimits() {
		return scrollLimits;
	}

	// Scroll limits must be calculated either by the nodes, or the manual settings.  If you have nodes, you shouldn't change the manual scroller limits.
	public void CalculateScrollLimits() {
		bool usingManualScrollLimit = false;

		// With a null nodes array, scrollLimits keeps its previous value.
		if (nodes != null) {																// Can only calculate the scroll limits if nodes exists.
			if (nodes.Length > 0) {															// If there are nodes, then we will calculate via the nodes.
				int highestObjectIndex = ArraysExtended.GetHighestObjectIndex(nodes);
				int lowestObjectIndex = ArraysExtended.GetLowestObjectIndex(nodes);

				if (highestObjectIndex > -1) {
					// Limits are the negated positions of the nodes at the two returned indices.
					// An index of -1 falls back to the manual limits.
					scrollLimits = new Vector2(-nodes[lowestObjectIndex].localPosition[(int)scrollDirection], 											// Do not forget you need to reverse the nodes local position for the limits.
					                           -nodes[highestObjectIndex].localPosition[(int)scrollDirection]);
				} else {
					usingManualScrollLimit = true;																											// There are nodes specified in the inspector, but does not contain stuff.
				}

			} else {
				usingManualScrollLimit = true;																												// Therefore, the user specified custom scrollLimit values in the inspector.  If not, we will auto calculate it using the out-of-box values.
			}

			if (usingManualScrollLimit) {
				scrollLimits = manualScrollLimits;
				// KeepWithinLimits expects horizontal limits ordered high to low and vertical
				// limits low to high. For horizontal, manual (0, 10) is stored as (10, 0).
				if (scrollDirection == ScrollDirection.horizontal) {																							// When the direction is horizontal, we will reverse the x, so that scrolling to the left is posative.
					if (scrollLimits.x < scrollLimits.y) {
						scrollLimits = new Vector2(scrollLimits.y, scrollLimits.x);
					}
				} else {
					if (scrollLimits.x > scrollLimits.y) {																											// When the direction is vertical, we scroll to up as posative directio in the y.
						scrollLimits = new Vector2(scrollLimits.y, scrollLimits.x);
					}
				}
			}
		}
	}

	// Change the manual scroll limit manually via code.
	public void SetManualScrollLimits(Vector2 manualScrollLimits) {
		this.manualScrollLimits = manualScrollLimits;
		CalculateScrollLimits();
	}
}
