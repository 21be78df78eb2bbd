/*
 * Drives the pause feature two ways. The first test uses the full game scene from Scene(), through
 * the game references. The second builds a PauseMenu in the scene setup, with 3D PlaneButtons and
 * two cameras. Tap projects a button's position through that button's own camera and sends a
 * finished touch there. It then clears touches and advances one second, so each tap's slide and
 * state changes are settled before the asserts.
 */
using UnityEngine;
using Xunit;
using static SceneBits;

public class PauseTests : GameSceneTest
{
    [Fact]
    public void PauseButtonStopsTheRideAndResumesIt()
    {
        // An interval of 1 makes difficulty ticks come often, so the last check can see a new tick
        // soon after resuming.
        Scene(setup: g => g.Difficulty.SpeedIncreaseInterval = 1);
        // Reads the animator held in the pause component's playerAnimator member.
        Animator animator = Get<Animator>(game.Pause, "playerAnimator");
        // In the station the button does nothing.
        Click(game.PauseButton);
        Assert.False(game.Pause.isPaused);
        Assert.True(RunUntil(() => game.Demon.allowControl, 8));

        // The speed before pausing is kept, to check that resuming restores it exactly.
        float speed = game.Cart.Speed;
        Click(game.PauseButton);
        Assert.True(game.Pause.isPaused);
        Assert.Equal(0, game.Cart.Speed);
        float travelled = game.Track.TotalTraveled;
        int ticks = game.Difficulty.DifficultyTicks;
        // Three seconds paused: distance and difficulty ticks must stay the same.
        EngineHost.StepSeconds(3);
        Assert.Equal(travelled, game.Track.TotalTraveled);
        Assert.Equal(ticks, game.Difficulty.DifficultyTicks);
        Assert.Equal(0, animator.speed);
        AudioSource wings = SoundManager.Instance.m_PlayerAudioSource;
        Assert.False(wings.isPlaying);
        Assert.False(game.Demon.allowControl);
        // Steering input while paused leaves the horizontal position at 0.
        Left();
        Assert.Equal(0, game.Demon.horizontalPos);

        // The device's back key presses the same button.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.False(game.Pause.isPaused);
        Assert.Equal(speed, game.Cart.Speed);
        Assert.Equal(1, animator.speed);
        Assert.True(wings.isPlaying);
        Assert.True(game.Demon.allowControl);
        // Sixty frames after resuming, the cart must have moved more than 5 units.
        EngineHost.Step(60);
        Assert.True(game.Track.TotalTraveled > travelled + 5);
        Assert.True(RunUntil(() => game.Difficulty.DifficultyTicks > ticks, 6));
    }

    /// <summary>
    /// Holds the menu component, its two cameras and its five buttons, so the test can tap the
    /// buttons and check the cameras.
    /// </summary>
    class Menu
    {
        public PauseMenu menu;
        public Camera hud, cam;
        public PlaneButton pause, resume, mainMenu, music, effects;
    }

    // The pause menu's 3D buttons: pause on the HUD camera, the rest on a panel in front of the menu camera.
    static Menu BuildMenu()
    {
        Menu m = new Menu();
        // Made first, so the menu moves before the buttons act in a frame.
        GameObject root = Obj("PauseMenu");
        // The HUD camera sits at x 100 in front of the pause button; the menu camera starts
        // disabled.
        m.hud = Obj("HudCamera", null, new Vector3(100, 0, -10)).AddComponent<Camera>();
        m.cam = Obj("PauseCamera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();
        m.cam.enabled = false;
        Transform panel = Obj("Panel").transform;
        m.pause = Button("Pause", null, new Vector3(100, 0, 0), m.hud);
        m.resume = Button("Continue", panel, new Vector3(-3, 0, 0), m.cam);
        m.mainMenu = Button("MainMenu", panel, new Vector3(-1, 0, 0), m.cam);
        m.music = Button("Music", panel, new Vector3(1, 0, 0), m.cam);
        m.effects = Button("Effects", panel, new Vector3(3, 0, 0), m.cam);
        m.menu = root.AddComponent<PauseMenu>();
        m.menu.TC = root.AddComponent<TimeControl>();
        m.menu.MainHudCamera = m.hud;
        m.menu.PauseMenuCamera = m.cam;
        m.menu.PauseMenuTransform = panel;
        // The test expects the panel at 20, the curve's end value, while the menu is hidden, and
        // at 0, its start value, while paused.
        m.menu.EnterCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 20));
        m.menu.PauseButton = m.pause;
        m.menu.ContinueButton = m.resume;
        m.menu.MainMenuButton = m.mainMenu;
        m.menu.MusicButton = m.music;
        m.menu.EffectsButton = m.effects;
        return m;
    }

    static PlaneButton Button(string name, Transform parent, Vector3 position, Camera camera)
    {
        GameObject go = Obj(name, parent, position);
        // The box gives the button something for a press to hit.
        Box(go, Vector3.one, false);
        PlaneButton button = go.AddComponent<PlaneButton>();
        button.ViewCamera = camera;
        return button;
    }

    static void Tap(Menu m, PlaneButton button)
    {
        // Projected through the button's own camera, so the pause button uses the HUD camera and
        // the others use the menu camera.
        Vector2 p = button.ViewCamera.WorldToScreenPoint(button.transform.position);
        Finger(p, TouchPhase.Began);
        Finger(p, TouchPhase.Ended);
        // Cleared so the ended touch does not linger into the next frame.
        EngineHost.SetTouches();
        EngineHost.StepSeconds(1);
    }

    [Fact]
    public void PauseMenuSlidesInMutesAndGoesBackToTheMainMenu()
    {
        Menu m = null;
        Scene(setup: g => m = BuildMenu());
        // Kept to show that going to the main menu replaces the scene references.
        GameSceneRefs first = game;
        Transform panel = m.menu.PauseMenuTransform;
        Assert.Equal(20f, panel.position.y);

        Tap(m, m.pause);
        Assert.Equal(0f, panel.position.y);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(m.cam.enabled);
        Assert.False(m.hud.enabled);

        // Music mutes the music, the sound manager and its audio listener together.
        Tap(m, m.music);
        Assert.True(MusicMute.isMuted());
        Assert.True(SoundManager.Instance.IsMuted());
        Assert.False(SoundManager.Instance.audioListener.enabled);
        Tap(m, m.effects);
        Assert.True(SoundMute.isMuted());
        // Unmuting music brings the listener back even though effects are still muted.
        Tap(m, m.music);
        Assert.False(MusicMute.isMuted());
        Assert.True(SoundManager.Instance.audioListener.enabled);

        Tap(m, m.resume);
        Assert.Equal(20f, panel.position.y);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(m.cam.enabled);
        Assert.True(m.hud.enabled);

        // Main menu reloads the level: a fresh scene with its menu up.
        Tap(m, m.pause);
        Tap(m, m.mainMenu);
        Assert.NotSame(first, game);
        // The old cart is destroyed and the new scene opens on the main menu, running at normal
        // speed, with the effects mute kept.
        Assert.True(first.Cart == null);
        Assert.True(game.MainMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(SoundMute.isMuted());
    }
}
