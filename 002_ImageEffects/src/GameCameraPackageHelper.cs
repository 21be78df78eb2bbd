/*
 * Declares two enums, one for score increment styles and one for axes.
 */
using UnityEngine;

public enum ScoreIncrementType
{
	lerp,
	instant
}

public enum ScaleAxis
{
	x,
	y,
	z
}
