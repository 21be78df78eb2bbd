/*
 * Animates localScale from Vector3 keyframes through scale curves in curveAnimations and ignores
 * applyToLocal. Besides hand-set keyframes, it can build two preset animations from the object's
 * current local scale. Each preset rebuilds the curves after setting its keys.
 */
using UnityEngine;

public class CurveAnimationScale : CurveAnimationTransform
{
	public KeyframesVector3 keyframes;

	public CurveAnimationScale()
	{
	}

	public CurveAnimationScale(AnimationScaleWizard animationScaleWizard)
	{
		RunAnimationScaleWizard(animationScaleWizard);
	}

	public override void CreateAnimationCurve()
	{
		Keyframe[] xKeyframes = keyframes.GetKeyframes(0);
		Keyframe[] yKeyframes = keyframes.GetKeyframes(1);
		Keyframe[] zKeyframes = keyframes.GetKeyframes(2);
		curveAnimations.CreateScaleCurves(xKeyframes, yKeyframes, zKeyframes, keyframeSmoothing);
	}

	protected override void UpdateTransform()
	{
		base.transform.localScale = curveAnimations.GetScale(animationTimer);
	}

	public override float GetAnimationLength()
	{
		return keyframes.GetLastTime();
	}

	public override void LerpAnimationTimer(float lerpValue)
	{
		animationTimer = Mathf.Lerp(keyframes.GetFirstTime(), keyframes.GetLastTime(), lerpValue);
		UpdateTransform();
	}

	/// <summary>
	/// An enum value with no case keeps the existing keyframes and only rebuilds the curves from
	/// them.
	/// </summary>
	public void RunAnimationScaleWizard(AnimationScaleWizard animationScaleWizard)
	{
		switch (animationScaleWizard)
		{
		case AnimationScaleWizard.buttonScale:
			MakeButtonScaleAnimation();
			break;
		case AnimationScaleWizard.elasticPopup:
			MakeElasticPopupAnimation();
			break;
		}
		CreateAnimationCurve();
	}

	public void SnapScaleToKeyframe(int keyframeToUpdate)
	{
		base.transform.localScale = keyframes.GetKeyframeValue(keyframeToUpdate);
	}

	protected override void SnapToFirstKeyframe()
	{
		SnapScaleToKeyframe(0);
	}

	protected override void SnapToLastKeyframe()
	{
		SnapScaleToKeyframe(GetTotalKeyframes() - 1);
	}

	public int GetTotalKeyframes()
	{
		return keyframes.GetTotalKeyframes();
	}

	/// <summary>
	/// Grows from the current scale to 1.2 times it in 0.05 seconds, so a scale of (1, 2, 1) ends
	/// at (1.2, 2.4, 1.2). The scale is read at call time, so calling this again while scaled up
	/// grows from the larger scale.
	/// </summary>
	private void MakeButtonScaleAnimation()
	{
		keyframes = new KeyframesVector3(2);
		keyframes.SetKeyframe(0, new Vector3(base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z), 0f);
		keyframes.SetKeyframe(1, new Vector3(base.transform.localScale.x * 1.2f, base.transform.localScale.y * 1.2f, base.transform.localScale.z * 1.2f), 0.05f);
		CreateAnimationCurve();
	}

	/// <summary>
	/// Pops from zero to 1.2 times the current scale at 0.15 seconds, then settles back to the
	/// current scale at 0.25 seconds.
	/// </summary>
	private void MakeElasticPopupAnimation()
	{
		keyframes = new KeyframesVector3(3);
		keyframes.SetKeyframe(0, new Vector3(0f, 0f, 0f), 0f);
		keyframes.SetKeyframe(1, new Vector3(base.transform.localScale.x * 1.2f, base.transform.localScale.y * 1.2f, base.transform.localScale.z * 1.2f), 0.15f);
		keyframes.SetKeyframe(2, new Vector3(base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z), 0.25f);
		CreateAnimationCurve();
	}
}
