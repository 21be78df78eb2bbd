/*
 * Slides a pause panel in and out along Y using EnterCurve, driven by real time so it keeps moving
 * while TimeControl eases timeScale to zero. The pause and continue buttons both toggle the menu,
 * and each toggle also flips the HUD camera on or off. The music and effects buttons flip the
 * global mute states. The main-menu button restores timeScale and asks MainMenuControl to restart
 * at the menu. Update runs only while the panel is moving, and the pause camera is switched off
 * once the panel is fully out.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

    public PlaneButton      PauseButton;
    public Camera           MainHudCamera;
    public Camera           PauseMenuCamera;
    public Transform        PauseMenuTransform;
    public PlaneButton      ContinueButton;
    public PlaneButton      MainMenuButton;
    public PlaneButton      MusicButton;
    public PlaneButton      EffectsButton;
    public TimeControl      TC;
    
    private bool            Paused;

    public AnimationCurve   EnterCurve;
    private float           LastGlobalTime;

    private float           TargetPosition = 1;
    private float           animationPosition = 1;

	// Use this for initialization
	void Awake () {
        // Position 1 on the curve is the hidden spot, where the panel starts.
        PauseMenuTransform.position = new Vector3(PauseMenuTransform.position.x, EnterCurve.Evaluate(1), PauseMenuTransform.position.z);
	}

    void Start()
    {
        PauseButton.Clicked += ToggleMenu;
        ContinueButton.Clicked += ToggleMenu;
        MusicButton.Clicked += ToggleMusic;
        EffectsButton.Clicked += ToggleSound;
		MainMenuButton.Clicked += MainMenu;
        enabled = false;
    }

	void MainMenu()
	{
		// The time scale is reset here directly, without TimeControl's easing, before leaving the
		// level.
		Time.timeScale = 1;
		MainMenuControl.inst.DelayRestartLevel(MainMenuControl.MenuStartState.menu);
		MainHudCamera.enabled = false;
		PauseMenuCamera.enabled = false;
	}

    void ToggleMusic()
    {
        MusicMute.UpdatedMusicState(!MusicMute.isMuted());
    }

    void ToggleSound()
    {
        SoundMute.UpdatedMuteState(!SoundMute.isMuted());
    }

    void WindowVisable(bool state)
    {
        Debug.Log("pause anim " + state);
        if (state)
        {
            TargetPosition = 0;

        }
        else
        {
            TargetPosition = 1;
        }
        enabled = true;
        // Resetting the timestamp stops the first Update step from covering all the time since the
        // last slide.
        LastGlobalTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Moves 3 units per real second toward the target, so a full slide takes about a third of
        // a second. Clamping stops any overshoot at exactly 0 or 1, which ends the slide.
        animationPosition += Mathf.Sign(TargetPosition - animationPosition) * (Time.realtimeSinceStartup - LastGlobalTime) * 3;
        animationPosition = Mathf.Clamp01(animationPosition);
        PauseMenuTransform.position = new Vector3(PauseMenuTransform.position.x, EnterCurve.Evaluate(animationPosition), PauseMenuTransform.position.z);
        if (animationPosition == TargetPosition)
        {
            enabled = false;
        }
        if (animationPosition == 1)
        {
            PauseMenuCamera.enabled = false;
        }
        LastGlobalTime = Time.realtimeSinceStartup;
    }

    void ToggleMenu()
    {
        Debug.Log("ToggleMenu");
        // The menu closes only when the pause camera is on and no slide is in progress; a press
        // during either slide sends the panel toward open.
        if (PauseMenuCamera.enabled && !enabled)
        {
            // TimeControl uses the lower of the game and menu targets, so a menu time of 0 pauses
            // the game whatever its own target is.
            TC.SetMenuTime(1);
            WindowVisable(false);
        }
        else
        {
            TC.SetMenuTime(0);
            WindowVisable(true);
            PauseMenuCamera.enabled = true;

        }
        MainHudCamera.enabled = !MainHudCamera.enabled;
    }

}
