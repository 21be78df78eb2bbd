/*
 * Schedules a dodge object's event animation so that it ends EventEndTimeOffset seconds after the
 * object is reached, given the approach speed and distance.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(DodgeObject))]
public class DodgeAnimationTrigger : MonoBehaviour {

	public Animation EventAnimation;
	public float EventEndTimeOffset;
	
	public void TriggerAnimation(float speed, float distance)
	{
		if(EventAnimation != null)
		{
			float Delay = (distance / speed) + EventEndTimeOffset - EventAnimation.clip.length;
			StartCoroutine(AnimationWait(Delay));
		}
	}
	
	public IEnumerator AnimationWait(float time)
	{
		float startTime = Time.time;
		
		while (startTime + time >= Time.time) {
			yield return 0;
		}

		// A negative delay means the clip should already be running, so it starts partway in; for
		// example, -1 on a 3 s clip gives normalizedTime 1/3.
		if(time < 0)
		{
			foreach(AnimationState state in EventAnimation)
			{
				state.normalizedTime = Mathf.Abs(time) / state.length;
			}
		}
		
		EventAnimation.Play();
		
		yield return 0;
	}
}
