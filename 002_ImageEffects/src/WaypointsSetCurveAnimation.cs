/*
 * Builds position and rotation keyframes on curveAnimationObject from a chain of waypoint
 * transforms, giving each segment a duration in proportion to its length. It runs only outside
 * play mode: once in Awake, and again in Update whenever the waypoint count, or the position or
 * rotation of a non-null waypoint, differs from the snapshot taken after the last build. Rotation
 * keys reuse the times computed for position. Both animations are snapped to the first waypoint
 * after each rebuild.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointsSetCurveAnimation : MonoBehaviour
{
	public Transform[] waypoints;

	public GameObject curveAnimationObject;

	public float averageTimeBetweenWaypoints = 1f;

	/// <summary>
	/// Snapshot of the waypoints at the last build, which HaveWaypointsChanged compares against to
	/// decide when to rebuild.
	/// </summary>
	private int lastTotalWaypoints;

	private Vector3[] lastCalculatedWaypointPositions;

	private Quaternion[] lastCalculatedWaypointRotations;

	private void Awake()
	{
		if (!Application.isPlaying)
		{
			CreateAnimationCurves();
		}
	}

	private void Update()
	{
		if (!Application.isPlaying && HaveWaypointsChanged())
		{
			CreateAnimationCurves();
		}
	}

	/// <summary>
	/// Divides by the segment count: three points 2 apart give 2. With fewer than two waypoints this
	/// is 0/0.
	/// </summary>
	public float GetAverageWaypointDistance()
	{
		float totalDistance = 0f;
		// A pair with a null end adds no distance but still counts in the divisor. Positions 0, 2
		// and 6 on a line give 6 / 2 = 3.
		for (int i = 1; i < waypoints.Length; i++)
		{
			if (waypoints[i] != null && waypoints[i - 1] != null)
			{
				totalDistance += (waypoints[i].position - waypoints[i - 1].position).magnitude;
			}
		}
		return totalDistance / (waypoints.Length - 1);
	}

	public void CreateAnimationCurves()
	{
		if (curveAnimationObject != null)
		{
			CurveAnimationPosition curveAnimationPosition = curveAnimationObject.GetComponent<CurveAnimationPosition>();
			CurveAnimationRotation curveAnimationRotation = curveAnimationObject.GetComponent<CurveAnimationRotation>();
			float[] waypointTimes = new float[waypoints.Length];
			if (curveAnimationPosition != null)
			{
				curveAnimationPosition.keyframes = new KeyframesVector3(waypoints.Length);
				float averageWaypointDistance = GetAverageWaypointDistance();
				float elapsedTime = 0f;
				// Null waypoints are skipped, so their keyframe slots are left as the new
				// KeyframesVector3 made them and their waypointTimes stay 0.
				for (int i = 0; i < waypoints.Length; i++)
				{
					if (waypoints[i] == null)
					{
						continue;
					}
					if (i == 0)
					{
						curveAnimationPosition.keyframes.SetKeyframe(i, waypoints[i].position, 0f);
						waypointTimes[0] = 0f;
						continue;
					}
					// The segment time scales with length relative to the average. For example,
					// with a 3-unit segment, an average of 2 and 1 second between waypoints, the
					// segment takes 1.5 seconds.
					float segmentTime = (waypoints[i].position - waypoints[i - 1].position).magnitude / averageWaypointDistance;
					segmentTime *= averageTimeBetweenWaypoints;
					elapsedTime += segmentTime;
					curveAnimationPosition.keyframes.SetKeyframe(i, waypoints[i].position, elapsedTime);
					waypointTimes[i] = elapsedTime;
				}
				// The curves are rebuilt before snapping, so SnapToStart places the object at the
				// first waypoint's position.
				curveAnimationPosition.CreateAnimationCurve();
				curveAnimationPosition.SnapToStart();
			}
			if (curveAnimationRotation != null)
			{
				curveAnimationRotation.keyframes = new KeyframesQuaternion(waypoints.Length);
				for (int j = 0; j < waypoints.Length; j++)
				{
					if (waypoints[j] == null)
					{
						continue;
					}
					if (j == 0)
					{
						curveAnimationRotation.keyframes.SetKeyframe(j, waypoints[j].rotation, 0f);
					}
					else
					{
						// Rotation times come from waypointTimes, which is filled only when a position
						// component exists; otherwise every key is at time 0.
						curveAnimationRotation.keyframes.SetKeyframe(j, waypoints[j].rotation, waypointTimes[j]);
					}
				}
				curveAnimationRotation.CreateAnimationCurve();
				curveAnimationRotation.SnapRotationToKeyframe(0);
			}
		}
		// The snapshot is taken even without a curveAnimationObject, so an unchanged set of
		// waypoints does not start another build.
		RecordWaypointAttributes();
	}

	private void RecordWaypointAttributes()
	{
		lastTotalWaypoints = waypoints.Length;
		lastCalculatedWaypointPositions = new Vector3[lastTotalWaypoints];
		lastCalculatedWaypointRotations = new Quaternion[lastTotalWaypoints];
		for (int i = 0; i < lastTotalWaypoints; i++)
		{
			if (waypoints[i])
			{
				lastCalculatedWaypointPositions[i] = waypoints[i].position;
				lastCalculatedWaypointRotations[i] = waypoints[i].rotation;
			}
			else
			{
				lastCalculatedWaypointPositions[i] = Vector3.zero;
				lastCalculatedWaypointRotations[i] = Quaternion.identity;
			}
		}
	}

	/// <summary>
	/// Unity compares Vector3 and Quaternion values within a small tolerance, so movement below it
	/// does not start a rebuild. Null slots are not compared, so only a change in count is seen for
	/// them.
	/// </summary>
	private bool HaveWaypointsChanged()
	{
		if (lastTotalWaypoints != waypoints.Length)
		{
			return true;
		}
		for (int i = 0; i < lastTotalWaypoints; i++)
		{
			if (waypoints[i] != null && waypoints[i].position != lastCalculatedWaypointPositions[i])
			{
				return true;
			}
			if (waypoints[i] != null && waypoints[i].rotation != lastCalculatedWaypointRotations[i])
			{
				return true;
			}
		}
		return false;
	}
}
