/*
 * Tracks pausing through an owner state, so normal-run buttons, tutorial pauses and the station
 * each resume differently. Pausing fires the pause event, freezes the player animator, disables
 * difficulty, stores and zeroes cart speed, and removes control; resuming reverses those steps
 * from the stored speed. Start wires every pause button to ButtonTogglePause and begins in
 * Station. InStation and ExitedStation switch between the station and normal-run states, and
 * TutorialTogglePause hands the pause to and from the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour {
    #region Variables
    /// <summary>
    /// Owner records who controls pausing. UI is a normal run where the pause buttons work, and
    /// Tutorial is a pause held by the tutorial. UIOverride is the pause menu opened on top of a
    /// tutorial pause, and Station is the station state.
    /// </summary>
    public enum Owner {
        UI, Tutorial, UIOverride, Station
    }
    private static PauseManager m_Instance;

    [SerializeField] private Button[] pauseButtons;
    private bool paused;
    [SerializeField] private Animator playerAnimator;
    private Owner owner, prevOwner;
    /// <summary>
    /// This is the speed restored on resume; StopSpeed and ResetPauseSpeed overwrite it with the
    /// cart's current speed.
    /// </summary>
    private float originalSpeed = 4.8f;

    #endregion

    #region Properties
    public static PauseManager Instance {
        get { return m_Instance; }
    }

    [HideInInspector] public bool isPaused {
        get { return paused; }
    }
    #endregion

    #region Lifecycle
    void Awake() {
        m_Instance = this;
    }

    void Start() {
        LinkButtons(pauseButtons);
        owner = Owner.Station;
        prevOwner = Owner.Station;
    }

    void LinkButtons(Button[] pauseButtons) {
        UnityEngine.Events.UnityAction call = delegate {
            ButtonTogglePause();
        };

        for(int i = 0; i < pauseButtons.Length; ++i) {
            // RemoveAllListeners clears script-added listeners, so linking again does not stack
            // toggles.
            pauseButtons[i].onClick.RemoveAllListeners();
            pauseButtons[i].onClick.AddListener(call);
        }
    }

    void ButtonTogglePause() {
        // Pause buttons act only during a normal run; in the tutorial, override or station state
        // they are ignored.
        if(owner == Owner.UI) {
            TogglePause();
        }
    }
    #endregion

    #region PauseProcedures
    public void TutorialTogglePause(bool isPaused) {
        if(isPaused) {
            prevOwner = owner;
            owner = Owner.Tutorial;

            paused = true;
            GameState.Instance.TriggerPausedEvent(true);
            originalSpeed = PlayerCart.inst.Speed;
            PlayerCart.inst.Speed = 0;

            DisableComponents();
        } else {
            prevOwner = owner;
            owner = Owner.UI;

            EnableComponents();
            // EnableComponents restored originalSpeed first, so this line decides the final value:
            // leaving a tutorial pause always resumes at 4.8.
            PlayerCart.inst.Speed = 4.8f;

            paused = false;
            GameState.Instance.TriggerPausedEvent(false);
        }
    }


    public void TogglePause() {
        Debug.Log("Toggle pause");
        // While the tutorial holds the pause, a toggle opens the override pause and stops tutorial
        // swipes; if the game is not paused, the toggle does nothing.
        if(owner == Owner.Tutorial) {
            if(paused) {
                prevOwner = owner;
                owner = Owner.UIOverride;
                TutorialManager.Instance.UnSubscribeToSwipes();
                DisableComponents();

            }

        } else if(owner == Owner.UIOverride) {
            // Returning to a tutorial pause keeps the game paused and makes swipes live again;
            // otherwise play resumes.
            paused = !paused;
            if(prevOwner == Owner.Tutorial) {
                owner = Owner.Tutorial;
                DisableComponents();
                TutorialManager.Instance.SubscribeToSwipes();
                paused = true;
            } else {
                EnableComponents(); 
            }
        } else {
            paused = !paused;
            Debug.Log("HERE@@@@@@@@@@@@@@@");
            if(paused) {
                DisableComponents();
            } else {
                if(owner == Owner.UI) {
                    GameState.Instance.TriggerPausedEvent(false);
                    PlayerCart.inst.Speed = originalSpeed;
                    playerAnimator.speed = 1f;
                    GameDifficulty.inst.EnableGameDiff();
                    PlayerCart.inst.DM.AllowControl();
                }
                // Resuming in the station restores speed and animation but leaves difficulty and
                // player control as they were.
                if(owner == Owner.Station) {
                    GameState.Instance.TriggerPausedEvent(false);
                    PlayerCart.inst.Speed = originalSpeed;
                    playerAnimator.speed = 1f;
                }
            }
        }
    }

    /// <summary>
    /// Sets only the flag and the event, not the owner or components; unpausing also restores
    /// Time.timeScale to 1.
    /// </summary>
    public void SetPause(bool _paused) {
        paused = _paused;
        GameState.Instance.TriggerPausedEvent(paused);
        if(!paused) {
            Time.timeScale = 1f;
        }
    }

    #endregion

    public void ResetPauseSpeed() {
        originalSpeed = PlayerCart.inst.Speed;
    }

    public void InStation() {
        owner = Owner.Station;
        prevOwner = Owner.Station;
    }

    public void ExitedStation() {
        owner = Owner.UI;
        prevOwner = Owner.UI;
    }

    void StartSpeed() {
        PlayerCart.inst.Speed = originalSpeed;
    }

    void StopSpeed() {
        originalSpeed = PlayerCart.inst.Speed;
        PlayerCart.inst.Speed = 0;
    }

    /// <summary>
    /// StopSpeed stores the current cart speed before zeroing it, and that stored value is what
    /// EnableComponents and the UI resume branch restore.
    /// </summary>
    void DisableComponents() {
        GameState.Instance.TriggerPausedEvent(true);
        playerAnimator.speed = 0;
        GameDifficulty.inst.DisableGameDiff();
        StopSpeed();
        PlayerCart.inst.DM.DisableControl();
    }

    void EnableComponents() {
        GameState.Instance.TriggerPausedEvent(false);
        playerAnimator.speed = 1f;
        GameDifficulty.inst.EnableGameDiff();
        StartSpeed();
        PlayerCart.inst.DM.AllowControl();
    }
}
