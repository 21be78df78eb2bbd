/*
 * Ends a run in two ways. HomePortal sends game-over analytics, stops difficulty and player
 * control, and places the pre-made portal at the obstacle spawner. It then hands the distance
 * watch to PortalManager, which later calls ForceEndGame. EndPausedProcedure and ForceEndGame both
 * fire the game-over event, fade out, and disable camera, track, difficulty and cart. They also
 * restore base speed and difficulty, set the Space ambient and sky, unpause, and put PauseManager
 * in the station state. ForceEndGame additionally resets the shield, the tutorial or track start,
 * and the player position.
 */
using UnityEngine;

public class GameOverManager : MonoBehaviour {

    #region Variables
    public GameObject SpaceStationPortal;
    private Transform SpaceStationPortalSpawn;
    public ObsticalDetector ObsticalDetectorScript;
    public CustomFader FaderScreenScript;
    public bool endGame = false;
    private bool alreadyFading = false;

    // DEFINE GAME OVER OBJ'S
    private GameObject Portal;
    public GameCamera cameraOverride;
    public TrackManagement trackOverride;
    public GameDifficulty diffOverride;
    public PlayerCart cartOverride;
    public DemonControl demonOverride;

    [SerializeField] private GameplayAnalytics gameplayAnalytics;

    private static GameOverManager m_Instance;

    #endregion

    #region Properites
    public static GameOverManager Instance {
        get { return m_Instance; }
    }
    #endregion

    #region LifeCycles
    void Awake() {
        m_Instance = this;
    }
    void Start() {
        if(Portal == null) {
            // The portal is parked far away and hidden until HomePortal moves it to the spawner.
            Portal = Instantiate(SpaceStationPortal, new Vector3(999, 999, 999),Quaternion.identity);
        }
        Portal.SetActive(false);
    }
    #endregion

    #region GameOverProcedures
    public void HomePortal() {
        // SEND ANALYTICS DATA
        gameplayAnalytics.SendGameOverStats(TrackManagement.Instance.CurrentWorld.ToString(),
                                            (int)TrackManagement.Instance.TotalTraveled,
                                            TrackManagement.Instance.LiveBlocks[0].ToString(),
                                            (int)TrackManagement.Instance.CurrentTrackDistance,
                                            (int)PlayerCart.inst.Speed
                                           );

        // Game Over Proceudure
        GameDifficulty.inst.DisableGameDiff();
        PlayerCart.inst.DM.DisableControl();
        PlayerCart.inst.DM.horizontalPos = 0;
        Debug.Log("Spawning Portal home");
        SpaceStationPortalSpawn = ObsticalDetectorScript.Spawner.transform;
        Vector3 PlayerPosition = PlayerCart.inst.gameObject.transform.position;
        // The portal faces along the line from the player to the spawner; for example, a player at
        // the origin and a spawner at (0,0,20) gives a rotation looking down +z.
        Vector3 targetDirection = SpaceStationPortalSpawn.position - PlayerPosition;
        Quaternion angleNeeded = Quaternion.LookRotation(targetDirection);

        Portal.SetActive(true);
        Portal.transform.position = SpaceStationPortalSpawn.position;
        Portal.transform.rotation = angleNeeded;

        endGame = true;
        // PortalManager fades the screen in once 7 more units have been traveled, and ends the run
        // one unit after that through ForceEndGame.
        PortalManager.Instance.EvaluateFadeInDistance(TrackManagement.Instance.TotalTraveled + 7, Portal);
    }

    public void EndPausedProcedure() {
        // Game-over listeners run before any system below is disabled.
        GameState.Instance.TriggerGameOver();
        alreadyFading = false;
        Debug.Log("PROCEDURE ENDED");
        CustomFader.Instance.FadeOut();

        // Disable all systems
        cameraOverride.enabled = false;
        trackOverride.enabled = false;
        diffOverride.enabled = false;
        cartOverride.enabled = false;
        demonOverride.DeactivateDemon();

        // Disable all power ups
        cartOverride.Speed = cartOverride.OriginalSpeed;
        // Dropping boosted speed and accumulated difficulty ticks makes the next run start from
        // base values.
        diffOverride.DifficultyTicks = 0;
        PlayerCart.inst.DM.overridedTutorial = false;
        PlayerCart.inst.DM.allowControl = true;

        // Reset World, Sky, Pause Manager 
        AmbientManager.Instance.UpdateAmbient(TrackBlock.WorldType.Space);
        SkyboxManager.Instance.ChangeSkyTo(TrackBlock.WorldType.Space);
        PauseManager.Instance.SetPause(false);

        // Deactivate Portal
        if(Portal == null) {
            Portal = Instantiate(SpaceStationPortal, new Vector3(999, 999, 999), Quaternion.identity);
        }
        Portal.SetActive(false);

        // Set Game Mode
        PauseManager.Instance.InStation();
    }

    /// <summary>
    /// Does a fuller reset than EndPausedProcedure: it also clears the shield and power-up flag,
    /// chooses a track or tutorial start, resets the track and player position, and returns pause
    /// ownership to the station.
    /// </summary>
    public void ForceEndGame() {
        GameState.Instance.TriggerGameOver();
        alreadyFading = false;
        Debug.Log("PROCEDURE ENDED");
        CustomFader.Instance.FadeOut();

        // Disable all systems
        cameraOverride.enabled = false;
        trackOverride.enabled = false;
        diffOverride.enabled = false;
        cartOverride.enabled = false;
        demonOverride.DeactivateDemon();

        // Disable all power ups
        cartOverride.Speed = cartOverride.OriginalSpeed;
        diffOverride.DifficultyTicks = 0;
        PlayerCart.inst.DM.overridedTutorial = false;
        ShieldManager.Instance.ResetShield();
        DemonControl.UsingPowerUp = false;

        // Reset World, Sky, Pause Manager 
        AmbientManager.Instance.UpdateAmbient(TrackBlock.WorldType.Space);
        SkyboxManager.Instance.ChangeSkyTo(TrackBlock.WorldType.Space);
        PauseManager.Instance.SetPause(false);

        // Deactiate Portal
        Portal.SetActive(false);

        // Start tutorial if needed
        if(PlayerPrefsSecure.GetInt("tutorial") == 1) {
            TrackManagement.Instance.firstUpdate = false;
            TrackManagement.Instance.forceTutorial = false;
            TrackManagement.Instance.enabled = true;
            PlayerCart.inst.DM.allowControl = false;
        } else {
            TutorialManager.Instance.ResetTutorial();
            PlayerCart.inst.DM.allowControl = false;
        }

        // Call base's reset method so the track will reset.
       TrackManagement.Instance.ResetTrack();
        PlayerCart.inst.DM.horizontalPos = 0;
        PlayerCart.inst.gameObject.transform.localPosition = Vector3.zero;

        // UnSubscribe after the track has been reseted.
        TutorialManager.Instance.UnSubscribeToSwipes();
        PauseManager.Instance.InStation();
        GameDifficulty.inst.DisableGameDiff();
    }
    #endregion

}
