using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The track through one block. Its child transforms, in order, are the track points; CalcTrack
/// caches them (last to first when Reverse) with the distance along the track to each point.
/// Positions and rotations are read live, so they follow the block wherever it is placed.
/// </summary>
public class TrackSection : MonoBehaviour
{
    public bool Reverse;

    private Transform[] trackPoints = new Transform[0];
    private float[] pointDistances = new float[0];

    public void CalcTrack()
    {
        List<Transform> points = new List<Transform>();
        foreach (Transform child in transform)
        {
            points.Add(child);
        }

        if (Reverse)
        {
            points.Reverse();
        }

        trackPoints = points.ToArray();
        pointDistances = new float[trackPoints.Length];

        // The first point is at distance 0 and the last at the section length.
        for (int p = 1; p < trackPoints.Length; p++)
        {
            pointDistances[p] = pointDistances[p - 1] + Vector3.Distance(trackPoints[p - 1].position, trackPoints[p].position);
        }
    }

    public int GetTrackPointCount()
    {
        return trackPoints.Length;
    }

    public float GetDistanceAt(int p)
    {
        return pointDistances[p];
    }

    public float GetLength()
    {
        if (pointDistances.Length == 0)
        {
            return 0;
        }
        return pointDistances[pointDistances.Length - 1];
    }

    public Vector3 GetV3at(int p)
    {
        return trackPoints[p].position;
    }

    /// <summary>
    /// A reversed section is travelled against its points' facing, so each point is turned half
    /// way round about its up axis.
    /// </summary>
    public Quaternion GetRotation(int p)
    {
        if (Reverse)
        {
            return trackPoints[p].rotation * Quaternion.Euler(0, 180, 0);
        }
        return trackPoints[p].rotation;
    }

    public Vector3 GetStartPosition()
    {
        return GetV3at(0);
    }

    public Vector3 GetEndPosition()
    {
        return GetV3at(trackPoints.Length - 1);
    }

    public Quaternion GetStartRotation()
    {
        return GetRotation(0);
    }

    public Quaternion GetEndRotation()
    {
        return GetRotation(trackPoints.Length - 1);
    }
}
