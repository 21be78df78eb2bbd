/*
 * In edit mode, keeps curveAnimationTransforms matched to the components on curveAnimationObject.
 * In play mode, it scrubs each of them every frame to the touch value chosen by
 * touchMovementDirection.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TouchIncrementCurveAnimations : MonoBehaviour
{
	public TouchMovementDirection touchMovementDirection;

	public GameObject curveAnimationObject;

	public CurveAnimationTransform[] curveAnimationTransforms;

	public InterpretTouchDistAccel interpretTouchDistAccel;

	private void Awake()
	{
		if (!Application.isPlaying)
		{
			AssignCurveAnimations();
		}
	}

	private void Update()
	{
		if (Application.isPlaying)
		{
			for (int i = 0; i < curveAnimationTransforms.Length; i++)
			{
				// The direction's enum value indexes the current value, and LerpAnimationTimer
				// clamps it to 0–1 of each animation's time span.
				curveAnimationTransforms[i].LerpAnimationTimer(interpretTouchDistAccel.GetCurrentValue()[(int)touchMovementDirection]);
			}
		}
		else
		{
			AssignCurveAnimations();
		}
	}

	private void AssignCurveAnimations()
	{
		if (curveAnimationObject != null)
		{
			curveAnimationTransforms = curveAnimationObject.GetComponents<CurveAnimationTransform>();
		}
	}
}
