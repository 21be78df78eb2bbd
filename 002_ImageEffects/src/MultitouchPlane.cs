/*
 * Declares enums for scroller states, directions, vertical alignment, touch axes and touch states.
 */
using UnityEngine;

public enum ScrollerState
{
	idle,
	awaitingInput,
	touched,
	userScrolling,
	afterTouch,
	afterTouchThenEnd,
	lerpingToTargetPos,
	lerpToTargetThenEnd,
	disabled,
}

public enum ScrollDirection
{
	horizontal,
	vertical
}

public enum VerticalAlignment {
	none,
	top,
	bottom,
	center
}

public enum TouchMovementDirection
{
	horizontal,
	vertical
}

/// <summary>
/// Internal, so only code in the same assembly can use it.
/// </summary>
internal enum TouchAccelerationState 
{
	idle,
	touched
}

public enum TouchDistanceAxis
{
	x,
	y
}

public enum TouchDistanceState
{
	notTouched,
	touched
};
