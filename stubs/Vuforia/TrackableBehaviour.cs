// Stand-in for the Vuforia AR camera SDK: an image target's tracking status, which the host reports in place of the camera.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NotFound,
            Tracked
        }

        // The target's name in the image database, set on the image target.
        public string trackableName;

        Status status = Status.NotFound;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public string TrackableName
        {
            get { return trackableName; }
        }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            handlers.Add(handler);
        }

        /// <summary>
        /// Host-facing: the camera found (Tracked) or lost (NotFound) this target. Registered
        /// handlers hear of each change.
        /// </summary>
        public void SetStatus(Status newStatus)
        {
            if (newStatus == status)
                return;
            Status previous = status;
            status = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
                handler.OnTrackableStateChanged(previous, newStatus);
        }
    }
}
