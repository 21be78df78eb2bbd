using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Keeps a UI element over the screen position of a 3D target and raises found or lost events when
/// that state changes.
/// </summary>
public class ObjectOverlay : MonoBehaviour {

    public enum TrackingStates{
        None,
        Found,
        Lost,
    }

    [Header("Tracked Object")]
    public GameObject target;

    public TrackingStates TrackingState {
        get { return _previousState; }
        set {

            // Events fire only on a change, so setting Found or Lost every frame raises each event
            // once per transition.
            if ( value == TrackingStates.Found && _previousState != value ) {
                OnTrackingFound.Invoke();
            } else if ( value == TrackingStates.Lost && _previousState != value ) {
                OnTrackingLost.Invoke();
            }

            _previousState = value;
        }
    }

    [Header( "Settings" )]
    [Tooltip( "Should the object be tracked even if it leaves the parents RectTransform" )]
    public bool GlobalTracking;
    public bool DestroyOnLostTarget;

    [Header( "Calls" )]
    public UnityEvent OnTrackingFound;
    public UnityEvent OnTrackingLost;

    private TrackingStates _previousState = TrackingStates.None;
    private TrackingStates _trackingState = TrackingStates.None;

    private RectTransform rectTransform;
    private Vector2 screenPos, canvasPos;
    private RectTransform parentRect;
    private Camera AscociatedCamera;

    void Start() {
        rectTransform = gameObject.GetComponent<RectTransform>();
        // Needs a parent with a RectTransform; the containment test and the local position are
        // both in its space.
        parentRect = transform.parent.GetComponent<RectTransform>();

        //Mainly for overlays that are present in VR gameobjects
        AscociatedCamera = GetComponentInParent<Canvas>().worldCamera;
    }

    void LateUpdate() {

        if( !target ){
            // A target destroyed while it was found counts as lost.
            if( TrackingState == TrackingStates.Found ) {
                TrackingState = TrackingStates.Lost;
                if ( DestroyOnLostTarget ) { Destroy( gameObject ); }
            }
            return;
        }

        //Convert; behind the camera (negative z) the screen point is mirrored
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(target.transform.position);
        screenPos = screenPoint;

        /* Bool explanation.
         * We want the object to be tracked when it is in front of the camera and:
         * 
         * Either we want it to tracked globally and without boundaries.
         * Or we want it to follow boundaries and be contained within
         * the boundaries.
         */

        if (screenPoint.z > 0 && (GlobalTracking || RectTransformUtility.RectangleContainsScreenPoint( parentRect, screenPos, AscociatedCamera))) {
        

            //Convert to anchor position
            if( RectTransformUtility.ScreenPointToLocalPointInRectangle( parentRect, screenPos, AscociatedCamera, out canvasPos ) ){
                TrackingState = TrackingStates.Found;
                rectTransform.anchoredPosition = canvasPos;
            }
        
        } else {
            TrackingState = TrackingStates.Lost;
            
            if ( DestroyOnLostTarget ) {
                // With DestroyOnLostTarget the overlay is removed the first frame the target
                // leaves the parent rect.
                Destroy( gameObject );
            }
        }
    }
}
