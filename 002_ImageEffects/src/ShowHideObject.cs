using UnityEngine;

/// <summary>
/// Shown means the start of the position curve and hidden means its end.
/// </summary>
public class ShowHideObject : MonoBehaviour
{
	public CurveAnimationPosition curveAnimationPosition;

	public void Display()
	{
		curveAnimationPosition.AnimateTransform(CurveDirection.backward);
	}

	public void InstantDisplay()
	{
		curveAnimationPosition.SnapToStart();
	}

	public void Hide()
	{
		curveAnimationPosition.AnimateTransform(CurveDirection.forward);
	}

	public void InstantHide()
	{
		curveAnimationPosition.SnapToEnd();
	}
}
