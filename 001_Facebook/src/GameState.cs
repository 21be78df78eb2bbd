/*
 * Central event hub: systems subscribe to the events on the static Instance, and any caller raises
 * them through the Trigger methods. Each Trigger method checks for subscribers first, so raising
 * an event nobody listens to does nothing. Instance is set in Awake, so it is valid only from then
 * on, and the last GameState to wake owns it.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

    #region Variables
    public delegate void State();
    /// <summary>
    /// Current carries the world name passed to TriggerWorldChange; IsState carries the mute or
    /// pause flag.
    /// </summary>
    public delegate void Current(string enviromentName);
    public delegate void IsState(bool boolean);

    public event State Event_GameOver;
    public event State Event_ExitStation;
    public event State Event_ActivatedBoost;
    public event State Event_DeactivatedBoost;
    public event State Event_ActivatedShieldIncrease;
    public event State Event_CompletedTutorial;
    public event State Event_FirstTimePlay;

    public event Current Event_Enviroment;
    public event IsState Event_IsMuted;
    public event IsState Event_IsPaused;
    private static GameState m_Instance;

    #endregion

    #region Properties
    public static GameState Instance {
        get { return m_Instance; }
    }
    #endregion

    #region PlayableLoop
    void Awake() {
        m_Instance = this;
    }
    #endregion

    #region EventTriggers
    public void TriggerEventIsMuted(bool isMuted) {
        if(Event_IsMuted != null) { Event_IsMuted(isMuted); }
    }

    public void TriggerDeactivateBoost() {
        if(Event_DeactivatedBoost != null) { Event_DeactivatedBoost(); }
    }

    public void TriggerFirstTimePlay() {
        if(Event_FirstTimePlay != null) { Event_FirstTimePlay(); }
    }

    public void TriggerCompletedTutorial() {
        if(Event_CompletedTutorial != null) { Event_CompletedTutorial(); }
    }

    public void TriggerActivateShield() {
        if(Event_ActivatedShieldIncrease != null) { Event_ActivatedShieldIncrease(); }
    }

    public void TriggerActivateBoost() {
        if(Event_ActivatedBoost != null) { Event_ActivatedBoost(); }
    }

    public void TriggerGameOver() {
        if(Event_GameOver != null) { Event_GameOver(); }
    }

    public void TriggerExitedStation() {
        if(Event_ExitStation != null) { Event_ExitStation(); }
    }

    public void TriggerWorldChange(string worldName) {
        if(Event_Enviroment != null) { Event_Enviroment(worldName); }
    }

    public void TriggerPausedEvent(bool isPaused) {
        if(Event_IsPaused != null) { Event_IsPaused(isPaused); }
    }
    #endregion

    public void ForceGameReset() {
        Debug.Log("ForceGameReset");
        // Set before the teardown so that calls ForceEndGame makes, such as
        // DemonControl.DeactivateDemon, see it as true; ForceEndGame sets it back to false later
        // in its sequence.
        DemonControl.UsingPowerUp = true; 
        GameOverManager.Instance.ForceEndGame();
    }
}
