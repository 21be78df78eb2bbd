/*
 * Animates a transform's rotation by slerping between the two keyframes that bracket
 * animationTimer, writing to local or world rotation according to applyToLocal.
 * CreateAnimationCurve still builds x, y, z and w curves in curveAnimations. UpdateTransform does
 * not sample those curves; it reads the keyframe values directly.
 */
using UnityEngine;

public class CurveAnimationRotation : CurveAnimationTransform
{
	public KeyframesQuaternion keyframes;

	public CurveAnimationRotation()
	{
		keyframes = new KeyframesQuaternion(Quaternion.identity);
	}

	public override void CreateAnimationCurve()
	{
		Keyframe[] xKeyframes = keyframes.GetKeyframes(0);
		Keyframe[] yKeyframes = keyframes.GetKeyframes(1);
		Keyframe[] zKeyframes = keyframes.GetKeyframes(2);
		Keyframe[] wKeyframes = keyframes.GetKeyframes(3);
		curveAnimations.CreateRotationCurves(xKeyframes, yKeyframes, zKeyframes, wKeyframes, keyframeSmoothing);
	}

	protected override void UpdateTransform()
	{
		// The scan keeps the last key whose time is strictly below the timer. With keys at 0, 1
		// and 3 and a timer of 2, segmentStart is 1 and progress is (2-1)/(3-1) = 0.5. A timer
		// exactly on a key time stays in the earlier segment with progress 1, which gives the same
		// rotation.
		int segmentStart = 0;
		for (int i = 1; i < keyframes.GetTotalKeyframes(); i++)
		{
			if (animationTimer > keyframes.GetKeyframeTime(i))
			{
				segmentStart = i;
				continue;
			}
			break;
		}
		float timeIntoSegment = animationTimer - keyframes.GetKeyframeTime(segmentStart);
		// Needs segmentStart + 1 to exist, so it assumes at least two keyframes, and a zero-length segment
		// divides by zero.
		float segmentLength = keyframes.GetKeyframeTime(segmentStart + 1) - keyframes.GetKeyframeTime(segmentStart);
		float segmentProgress = timeIntoSegment / segmentLength;
		Quaternion startRotation = keyframes.GetKeyframeValue(segmentStart);
		Quaternion endRotation = keyframes.GetKeyframeValue(segmentStart + 1);
		if (applyToLocal)
		{
			base.transform.localRotation = Quaternion.Slerp(startRotation, endRotation, segmentProgress);
		}
		else
		{
			base.transform.rotation = Quaternion.Slerp(startRotation, endRotation, segmentProgress);
		}
	}

	public override float GetAnimationLength()
	{
		return keyframes.GetLastTime();
	}

	public void RecordCurrentRotation(int keyframeToUpdate)
	{
		keyframes.SetKeyframe(keyframeToUpdate, applyToLocal ? base.transform.localRotation : base.transform.rotation, 0f);
	}

	public void SnapRotationToKeyframe(int keyframeToUpdate)
	{
		if (applyToLocal)
		{
			base.transform.localRotation = keyframes.GetKeyframeValue(keyframeToUpdate);
		}
		else
		{
			base.transform.rotation = keyframes.GetKeyframeValue(keyframeToUpdate);
		}
	}

	protected override void SnapToFirstKeyframe()
	{
		SnapRotationToKeyframe(0);
	}

	protected override void SnapToLastKeyframe()
	{
		SnapRotationToKeyframe(GetTotalKeyframes() - 1);
	}

	/// <summary>
	/// Maps 0–1 onto the first-to-last key time, then applies the rotation at once instead of
	/// waiting for Update.
	/// </summary>
	public override void LerpAnimationTimer(float lerpValue)
	{
		animationTimer = Mathf.Lerp(keyframes.GetFirstTime(), keyframes.GetLastTime(), lerpValue);
		UpdateTransform();
	}

	public int GetTotalKeyframes()
	{
		return keyframes.GetTotalKeyframes();
	}
}
