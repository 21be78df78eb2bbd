/// <summary>
/// The preset scale animations that CurveAnimationScale can build.
/// </summary>
public enum AnimationScaleWizard
{
	buttonScale,
	elasticPopup
}
