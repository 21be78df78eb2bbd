using System;
using UnityEngine;
using Vuforia;

/// <summary>
/// On an image target: when the AR camera finds the target its child renderers and colliders are
/// shown and trackerChanged is raised with the target's name; when it is lost they are hidden.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    public static event Action<string> trackerChanged;

    private TrackableBehaviour mTrackableBehaviour;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.Tracked)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    private void OnTrackingFound()
    {
        SetChildrenEnabled(true);
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        if (trackerChanged != null)
        {
            trackerChanged(mTrackableBehaviour.TrackableName);
        }
    }

    private void OnTrackingLost()
    {
        SetChildrenEnabled(false);
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    private void SetChildrenEnabled(bool enable)
    {
        foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>())
        {
            childRenderer.enabled = enable;
        }
        foreach (Collider childCollider in GetComponentsInChildren<Collider>())
        {
            childCollider.enabled = enable;
        }
    }
}
