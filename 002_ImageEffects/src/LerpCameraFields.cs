/*
 * Tweens the attached camera's field of view to a target over a set time, and is enabled only
 * while the tween runs.
 */
using UnityEngine;

public class LerpCameraFields : MonoBehaviour
{
	private float fovLerpSpeed;

	private float fovLerpTimer;

	private Vector2 fovViewLerpValues;

	private void Awake()
	{
		base.enabled = false;
	}

	private void Update()
	{
		GetComponent<Camera>().fieldOfView = Mathf.Lerp(fovViewLerpValues.x, fovViewLerpValues.y, fovLerpTimer);
		fovLerpTimer += Time.deltaTime * fovLerpSpeed;
		if (fovLerpTimer >= 1f)
		{
			GetComponent<Camera>().fieldOfView = fovViewLerpValues.y;
			base.enabled = false;
		}
	}

	public void LerpFieldOfView(float targetFOV, float lerpTime)
	{
		fovViewLerpValues = new Vector2(GetComponent<Camera>().fieldOfView, targetFOV);
		// A lerpTime of 0.5 gives a speed of 2, so the timer reaches 1 after about half a second.
		fovLerpSpeed = 1f / lerpTime;
		fovLerpTimer = 0f;
		base.enabled = true;
	}
}
