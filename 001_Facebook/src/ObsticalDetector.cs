/*
 * Creates five track detectors at startup, each at its own lead distance, and routes their events.
 * The hint detector records the obstacle and shows tutorial tips. The camera detector asks the
 * game camera to avoid the obstacle, and the animation detector starts the obstacle's animation.
 * The passed detector, at a default lead of -3, ends that avoidance when an obstacle leaves it.
 * The four event detectors stay disabled until StartTrigger, while the portal spawner detector is
 * left enabled and carries an extra analyser component. Swipe and touch events only start a
 * one-frame coroutine.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ObsticalDetector : MonoBehaviour {

    public SwipeDetection   SD;
    public DodgeHintHud     DHH;
    public TimeControl      TC;
    public DemonControl     DC;
    public TrackManagement  TM;
    public PlayerCart       PC;
	public GameCamera		GC;

    private DodgeObjectDetector HintDetector;
    private DodgeObjectDetector CameraDodgeDetector;
    private DodgeObjectDetector AnimationEventDetector;
    private DodgeObjectDetector ObjectPassed;
    private DodgeObjectDetector SpaceStationPortalSpawn;

    public GameObject           HintD;
    public GameObject           CamD;
    public GameObject           AnimationD;
    public GameObject			ObjectPassedD;
    public GameObject			Spawner;

    private bool                TutorialActive = false;

    /// <summary>
    /// These lead values are passed to each detector's InitDetector in Awake. Their defaults order
    /// the detectors as passed (-3), spawner (3), hint (5), camera (10) and animation (20).
    /// </summary>
    public float                PassedDemonLead = -3f;
	public float				HintDetectLead = 5f;
    public float                CameraDodgeLead = 10f;
    public float                AnimationEventLead = 20f;

    public List<DodgeObject>    ObsticalList = new List<DodgeObject>();

    public float                leadDistance = 6f;
    public float				spawnerLead = 3f;
    void    AddObstical(DodgeObject DO)
    {
        // Duplicates are ignored, so an obstacle that is hinted twice is listed once.
        if(!ObsticalList.Contains(DO))
        {
            ObsticalList.Add(DO);
            UpdateHitArrows();
        }
    }

    public void StartTrigger()
    {
        HintDetector.enabled            =   true;
        CameraDodgeDetector.enabled     =   true;
        AnimationEventDetector.enabled  =   true;
        ObjectPassed.enabled            =   true;
    }

    public void RemoveObstical(DodgeObject DO)
    {
        ObsticalList.Remove(DO);
        // Removing the last obstacle does not start UpdateHitArrows.
        if(ObsticalList.Count > 0)
        {
            UpdateHitArrows();
        }
    }

    void Awake()
    {
        enabled = false;
        SD.SwipeDown    +=  UpdateHitArrows;
        SD.SwipeLeft    +=  UpdateHitArrows;
        SD.SwipeRight   +=  UpdateHitArrows;
        SD.SwipeUp      +=  UpdateHitArrows;
        SD.Touched      +=  UpdateHitArrows;

        // The detector objects are created here and replace anything assigned to these public
        // fields in the inspector.
        HintD = new GameObject("HintDetector");
        CamD = new GameObject("CameraDetector");
        AnimationD = new GameObject("AnimationDetector");
        ObjectPassedD = new GameObject("ExitObject");
        Spawner = new GameObject("SpaceStationPortalSpawn");

        HintDetector = HintD.AddComponent<DodgeObjectDetector>();
        CameraDodgeDetector = CamD.AddComponent<DodgeObjectDetector>();
        AnimationEventDetector = AnimationD.AddComponent<DodgeObjectDetector>();
        ObjectPassed = ObjectPassedD.AddComponent<DodgeObjectDetector>();
        SpaceStationPortalSpawn = Spawner.AddComponent<DodgeObjectDetector>();

		Spawner.AddComponent<FacebookPosAnalyser>();

        // The lead fields are read only at this point, so changing them later does not reposition
        // the detectors.
        HintDetector.InitDetector(HintDetectLead, TM);
        CameraDodgeDetector.InitDetector(CameraDodgeLead, TM);
        AnimationEventDetector.InitDetector(AnimationEventLead, TM);
        ObjectPassed.InitDetector(PassedDemonLead, TM);
        SpaceStationPortalSpawn.InitDetector(spawnerLead, TM);

        HintDetector.DetectorEvent          +=  HintObject;
        CameraDodgeDetector.DetectorEvent   +=  CameraObjectDetected;
        AnimationEventDetector.DetectorEvent +=  TriggerAnimation;
        // Only the exit event is hooked for the passed detector, so avoidance ends as an obstacle
        // leaves it.
        ObjectPassed.DetectorEventExit		+=  CameraObjectDetectedExit;

        // The four event detectors stay off until StartTrigger turns them on.
        HintDetector.enabled            =   false;
        CameraDodgeDetector.enabled     =   false;
        AnimationEventDetector.enabled  =   false;
        ObjectPassed.enabled            =   false;
    }

    public void CameraObjectDetected(DodgeObject DO)
    {
		GC.AvoidObject(DO);
    }

    public void CameraObjectDetectedExit(DodgeObject DO)
    {
		GC.AvoidObjectExit(DO);
    }


    public void UpdateHitArrows()
    {
        StartCoroutine(UpdateHitArrowsCo());
    }

    IEnumerator UpdateHitArrowsCo()
    {
        yield return 0;
    }

    public void HintObject(DodgeObject DO)
    {
        AddObstical(DO);
        UpdateHitArrows();
        GameDifficulty.inst.DisplayTutorial();

        GameDifficulty.inst.DisplayInWorldTip(DO);
    }

    public void TriggerAnimation(DodgeObject DO)
    {
        // Gives the obstacle the cart's current speed and the animation detector's
        // ActualLeadDistance.
        DO.TriggerAnimation(PC.Speed, AnimationEventDetector.ActualLeadDistance);
    }

    void    OnDrawGizmos()
    {
        if(ObsticalList.Count > 0)
        {
        }
    }
}
