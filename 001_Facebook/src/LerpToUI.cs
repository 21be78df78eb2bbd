using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Flies a UI element from a start point to a target, blending a random straight-line drift with a
/// curved path, then invokes onComplete and destroys itself.
/// </summary>
public class LerpToUI : MonoBehaviour{

    [Header("Lerp Settings")]
    public Vector2 duration;
    private float _duration;
    public AnimationCurve lerpCurve;
    public Vector2 rotationSpeed;
    private float rotationAmount;
    public float time;
    float rotation;
    private Vector2 target;
    [Space(10)]
    public UnityEvent onComplete;

    Pulse pulseTarget;

    //Current Ui component being lerped to target
    RectTransform myRect;
    //Starting Position in target ui
    Vector2 startPoint;
    float startSize;
    Vector2 trajectory;
    //Starting position with trajectory
    Vector2 trajectoryPoint;
    //Target position without trajectory
    Vector3 directPoint;
    bool lerp = false;
    public float targetScale = 20f;

    public void Initialize(Vector2 startPoint) {
        //Get data
        myRect = gameObject.GetComponent<RectTransform>();
        //Set starting position
        this.startPoint = startPoint;

        // BeginLerp reads myRect, so Initialize must run before it or it would act on a null
        // reference.
        BeginLerp();
    }

    void Update(){

        if (!lerp) {
            return;
        }

        //Update time
        time += Time.deltaTime * ( 1f / _duration );
        //Clamp time between 0 & 1
        time = Mathf.Clamp01( time );

        //Calculate the curve position
        trajectoryPoint = startPoint + (trajectory * time);

        //Calculate the direct position
        directPoint = Vector2.Lerp( startPoint, target, lerpCurve.Evaluate( time ));

        //Lerp between direct and trajectory positions
        myRect.localPosition = Vector2.Lerp( trajectoryPoint, directPoint, time );
        // Only the x of sizeDelta is read as the start size, so non-square elements end up square
        // while they shrink or grow.
        myRect.sizeDelta = Vector2.one * Mathf.Lerp( startSize, targetScale, time );

        //Calculate rotation
        rotation += rotationAmount;
        myRect.eulerAngles = new Vector3( 0, 0, rotation );

        //Check if lerp is complete (do things)
        if( time >= 1 ){
            // Clearing lerp first keeps later Update calls from firing onComplete again before
            // Destroy takes effect.
            lerp = false;
            onComplete.Invoke();
            Destroy( gameObject );
        }
    }

    public void BeginLerp(){
        //Start lerping to main canvas
        myRect.localPosition = startPoint;
        //Get size
        startSize = myRect.sizeDelta.x;

        //Random rotation speed
        if( rotationSpeed.x == 0 && rotationSpeed.y == 0 ){
            rotationAmount = 0;
        }else{
            // Picks a magnitude between rotationSpeed.x and .y and a random sign; the rotation is
            // added every frame, so the spin rate depends on frame rate.
            rotationAmount = Random.Range( rotationSpeed.x, rotationSpeed.y ) * ( Random.Range( 0, 2 ) == 0 ? -1 : 1 );
        }

        //Random starting trajectory
        float angle = Random.Range( 0f, 360f );
        // Mathf.Cos and Mathf.Sin take radians, so a 0 to 360 range wraps the circle many times;
        // the result is still a unit direction.
        trajectory.x = Mathf.Cos( angle );
        trajectory.y = Mathf.Sin( angle );
        // The int overload of Random.Range excludes its max, so the drift length is 100 to 399
        // units.
        trajectory *= Random.Range( 100, 400 );

        //Random duration
        if ( duration.x == duration.y ) {
            _duration = duration.x;
        }else{
            // With duration (0.5, 1.5) each flight takes a random length between them; a zero
            // duration makes the time step infinite, which the clamp turns into 1 at once.
            _duration = Random.Range( duration.x, duration.y );
        }

        time = 0;

        lerp = true;
    }
}
