using UnityEngine;

public class CurveAnimationRotation : CurveAnimationTransform
{
	public KeyframesQuaternion keyframes;

	public CurveAnimationRotation()
	{
		keyframes = new KeyframesQuaternion(Quaternion.identity);
	}

	/// <summary>
	/// The four channels are passed to the curve builder, but UpdateTransform slerps between keys
	/// directly.
	/// </summary>
	public override void CreateAnimationCurve()
	{
		Keyframe[] keyframes = this.keyframes.GetKeyframes(0);
		Keyframe[] keyframes2 = this.keyframes.GetKeyframes(1);
		Keyframe[] keyframes3 = this.keyframes.GetKeyframes(2);
		Keyframe[] keyframes4 = this.keyframes.GetKeyframes(3);
		curveAnimations.CreateRotationCurves(keyframes, keyframes2, keyframes3, keyframes4, keyframeSmoothing);
	}

	protected override void UpdateTransform()
	{
		// Finds the last key whose time is below the timer; the search stops at the first key that
		// is not.
		int num = 0;
		for (int i = 1; i < keyframes.GetTotalKeyframes(); i++)
		{
			if (animationTimer > keyframes.GetKeyframeTime(i))
			{
				num = i;
				continue;
			}
			// Setting i ends the loop the same way the break does.
			i = keyframes.GetTotalKeyframes();
			break;
		}
		float num2 = animationTimer - keyframes.GetKeyframeTime(num);
		// Needs num + 1 to exist, so it assumes at least two keyframes, and a zero-length segment
		// divides by zero.
		float num3 = keyframes.GetKeyframeTime(num + 1) - keyframes.GetKeyframeTime(num);
		float num4 = num2 / num3;
		Quaternion keyframeValue = keyframes.GetKeyframeValue(num);
		Quaternion keyframeValue2 = keyframes.GetKeyframeValue(num + 1);
		if (applyToLocal)
		{
			base.transform.localRotation = Quaternion.Slerp(keyframeValue, keyframeValue2, num4);
		}
		else
		{
			base.transform.rotation = Quaternion.Slerp(keyframeValue, keyframeValue2, num4);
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
