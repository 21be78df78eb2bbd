/*
 * Drives a time-based transform animation: this base owns animationTimer, moves it forward or back
 * each play-mode frame, and lets subclasses apply the pose through UpdateTransform. The component
 * is enabled only while an animation should run. Awake disables it unless atStart is set,
 * AnimateTransform enables it for any direction other than idle, and StopAnimation disables it
 * when an end is reached. Subclasses supply curve building, the animation length and snapping.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class CurveAnimationTransform : MonoBehaviour
{
	public bool applyToLocal = true;

	public CurveAnimations curveAnimations;

	public float keyframeSmoothing;

	public bool atStart;

	public bool loop;

	public bool useTimescaleIndependent;

	protected CurveDirection curveDirection;

	[HideInInspector]
	[SerializeField]
	protected float animationTimer;

	protected float totalTime;

	/// <summary>
	/// Reuses or adds a CurveAnimations component on the same GameObject when none is assigned, so
	/// curveAnimations is set before subclasses use it.
	/// </summary>
	private void Awake()
	{
		if (curveAnimations == null)
		{
			if (base.gameObject.GetComponent<CurveAnimations>() == null)
			{
				base.gameObject.AddComponent<CurveAnimations>();
			}
			curveAnimations = base.gameObject.GetComponent<CurveAnimations>();
		}
		if (!atStart)
		{
			base.enabled = false;
		}
		else
		{
			base.enabled = true;
		}
	}

	private void Start()
	{
		if (atStart)
		{
			AnimateTransform(CurveDirection.forward);
		}
	}

	private void Update()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		switch (curveDirection)
		{
		case CurveDirection.forward:
			if (useTimescaleIndependent)
			{
				animationTimer += TimescaleIndependent.inst.deltaTime;
			}
			else
			{
				animationTimer += Time.deltaTime;
			}
			// Looping resets the timer to 0 without carrying the overshoot: with a length of 1, a
			// timer of 1.03 restarts at exactly 0. Without looping, the timer clamps to the end
			// and the component stops, and UpdateTransform below still applies that final pose
			// this frame.
			if (animationTimer > GetAnimationLength())
			{
				if (loop)
				{
					animationTimer = 0f;
					break;
				}
				animationTimer = GetAnimationLength();
				StopAnimation();
			}
			break;
		case CurveDirection.backward:
			if (useTimescaleIndependent)
			{
				animationTimer -= TimescaleIndependent.inst.deltaTime;
			}
			else
			{
				animationTimer -= Time.deltaTime;
			}
			if (animationTimer < 0f)
			{
				if (loop)
				{
					animationTimer = GetAnimationLength();
					break;
				}
				animationTimer = 0f;
				StopAnimation();
			}
			break;
		}
		UpdateTransform();
	}

	protected abstract void UpdateTransform();

	public void AnimateTransform(CurveDirection inCurveDirection)
	{
		curveDirection = inCurveDirection;
		if (curveDirection != CurveDirection.idle)
		{
			base.enabled = true;
		}
	}

	public void StopAnimation()
	{
		base.enabled = false;
		curveDirection = CurveDirection.idle;
	}

	public void SnapToStart()
	{
		curveDirection = CurveDirection.idle;
		animationTimer = 0f;
		SnapToFirstKeyframe();
	}

	public void SnapToEnd()
	{
		curveDirection = CurveDirection.idle;
		animationTimer = GetAnimationLength();
		SnapToLastKeyframe();
	}

	public float GetAnimationTimer()
	{
		return animationTimer;
	}

	public float GetAnimationPercentage()
	{
		Vector2 timeRange = new Vector2(0f, GetAnimationLength());
		return (animationTimer - timeRange.x) / (timeRange.y - timeRange.x);
	}

	public CurveDirection GetCurveDirection()
	{
		return curveDirection;
	}

	public void InspectorUpdate()
	{
		CreateAnimationCurve();
	}

	public abstract void CreateAnimationCurve();

	public abstract float GetAnimationLength();

	public abstract void LerpAnimationTimer(float lerpValue);

	protected abstract void SnapToFirstKeyframe();

	protected abstract void SnapToLastKeyframe();
}
