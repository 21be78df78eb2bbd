/*
 * Animates a transform's position along per-axis curves built from Vector3 keyframes, writing to
 * local or world position according to applyToLocal. UpdateTransform samples the curves held by
 * curveAnimations, not the keyframes, so CreateAnimationCurve must run after the keyframes change.
 */
using UnityEngine;

public class CurveAnimationPosition : CurveAnimationTransform
{
	public KeyframesVector3 keyframes;

	public CurveAnimationPosition()
	{
		keyframes = new KeyframesVector3(Vector3.zero);
	}

	public override void CreateAnimationCurve()
	{
		KeyframeVector3[] extendedKeyframes = new KeyframeVector3[keyframes.GetTotalKeyframes() + 1];
		KeyframeVector3[] allKeyframes = keyframes.GetAllKeyframes();
		// When the path ends where it starts, a copy of the second-to-last key is put before time
		// 0, so the curves near the start continue the last segment. For example, keys at 0, 1 and
		// 3 whose last two keys report a difference of 2 gain a key at -2.
		if (keyframes.GetTotalKeyframes() > 1 && keyframes.GetFirstValue() == keyframes.GetLastValue())
		{
			for (int i = 0; i < allKeyframes.Length; i++)
			{
				extendedKeyframes[i + 1] = allKeyframes[i];
			}
			float keyframeTime = 0f - keyframes.GetKeyframeTimeDifference(keyframes.GetTotalKeyframes() - 2, keyframes.GetTotalKeyframes() - 1);
			Vector3 keyframeValue = keyframes.GetKeyframeValue(keyframes.GetTotalKeyframes() - 2);
			extendedKeyframes[0] = new KeyframeVector3(keyframeValue, keyframeTime);
			keyframes = new KeyframesVector3(extendedKeyframes);
		}
		Keyframe[] xKeyframes = keyframes.GetKeyframes(0);
		Keyframe[] yKeyframes = keyframes.GetKeyframes(1);
		Keyframe[] zKeyframes = keyframes.GetKeyframes(2);
		// Restores the unextended keyframes, so the extra key reaches only the curves and never
		// the stored keyframes.
		keyframes = new KeyframesVector3(allKeyframes);
		curveAnimations.CreatePositionCurves(xKeyframes, yKeyframes, zKeyframes, keyframeSmoothing);
	}

	protected override void UpdateTransform()
	{
		if (applyToLocal)
		{
			base.transform.localPosition = curveAnimations.GetPosition(animationTimer);
		}
		else
		{
			base.transform.position = curveAnimations.GetPosition(animationTimer);
		}
	}

	public void RecordCurrentPosition(int keyframeToUpdate)
	{
		keyframes.SetKeyframe(keyframeToUpdate, applyToLocal ? base.transform.localPosition : base.transform.position, 0f);
	}

	public void SnapPositionToKeyframe(int keyframeToUpdate)
	{
		if (applyToLocal)
		{
			base.transform.localPosition = keyframes.GetKeyframeValue(keyframeToUpdate);
		}
		else
		{
			base.transform.position = keyframes.GetKeyframeValue(keyframeToUpdate);
		}
	}

	protected override void SnapToFirstKeyframe()
	{
		SnapPositionToKeyframe(0);
	}

	protected override void SnapToLastKeyframe()
	{
		SnapPositionToKeyframe(GetTotalKeyframes() - 1);
	}

	public int GetTotalKeyframes()
	{
		return keyframes.GetTotalKeyframes();
	}

	public override float GetAnimationLength()
	{
		return keyframes.GetLastTime();
	}

	/// <summary>
	/// Maps 0–1 onto the first-to-last key time: keys from 0 to 4 with a lerpValue of 0.25 give a
	/// timer of 1. Mathf.Lerp clamps values outside 0–1.
	/// </summary>
	public override void LerpAnimationTimer(float lerpValue)
	{
		animationTimer = Mathf.Lerp(keyframes.GetFirstTime(), keyframes.GetLastTime(), lerpValue);
		UpdateTransform();
	}
}
