// Stand-in for the Vuforia AR camera SDK: the interface a component implements to hear a target's status changes.
namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }
}
