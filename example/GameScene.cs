using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneBits;

// The objects of the game scene that the host program and tests drive.
public class GameSceneRefs
{
    public GameControl Control;
    public GameState State;
    public PlayerCart Cart;
    public DemonControl Demon;
    public TrackManagement Track;
    public GameCamera Camera;
    public GameDifficulty Difficulty;
    public ShieldManager Shields;
    public PauseManager Pause;
    public GameOverManager GameOver;
    public TutorialManager Tutorial;
    public SwipeDetection Swipes;
    public CurrencySystem Currency;
    public GameObject MainMenu;
    public Button PlayButton;
    public Button PauseButton;
    public List<Button> Buttons = new List<Button>();

    // The world of the live block the cart is on (the track's CurrentWorld runs ahead of it).
    public string WorldAtCart()
    {
        if (Track.TrackDistances == null)
        {
            return "-";
        }
        int i = 0;
        while (i + 1 < Track.TrackDistances.Length && Track.TrackDistances[i + 1] <= Track.CurrentTrackDistance)
        {
            i++;
        }
        TrackBlock[][] all = { Track.IntroTrackSections, Track.TutorialTrackSections, Track.PortalTrackSections,
            Track.SpaceTrackSections, Track.IceTrackSections, Track.FireTrackSections };
        foreach (TrackBlock[] blocks in all)
        {
            foreach (TrackBlock b in blocks)
            {
                if (b.BlockInstances != null && System.Array.IndexOf(b.BlockInstances, Track.LiveBlocks[i]) >= 0)
                {
                    return b.world.ToString();
                }
            }
        }
        return "-";
    }
}

// Builds the game scene in code: the station start block and a few track blocks per world
// (blank art: plain objects and colliders), the cart and demon, the camera, the managers and
// the HUD, wired as the scene's Inspector would wire them. Call it inside EngineHost.Build or
// as the builder of EngineHost.RegisterScene.
public static class GameScene
{
    // Dodge grids (true = a cell that passes), row by row from the top left.
    static readonly int[] LeftOpen = { 0, 3, 6 };
    static readonly int[] RightOpen = { 2, 5, 8 };
    static readonly int[] SidesOpen = { 0, 2, 3, 5, 6, 8 };
    static readonly int[] CentreOpen = { 1, 4, 7 };
    static readonly int[] NotLeft = { 1, 2, 4, 5, 7, 8 };
    static readonly int[] TopOpen = { 0, 1, 2 };
    static readonly int[] BottomOpen = { 6, 7, 8 };

    public static GameSceneRefs Build()
    {
        GameSceneRefs s = new GameSceneRefs();
        EngineHost.RegisterResource("GlobalObjects", GlobalObjects());

        GameObject root = Obj("GameState");
        s.State = root.AddComponent<GameState>();
        s.Control = root.AddComponent<GameControl>();
        root.AddComponent<PersistantObjectManagement>();

        // The cart rides the track; the demon under it takes the hits and the swipes.
        GameObject cart = Obj("PlayerCart");
        s.Cart = cart.AddComponent<PlayerCart>();
        GameObject demon = Obj("Demon", cart.transform);
        demon.tag = "Player";
        Box(demon, new Vector3(0.5f, 0.5f, 0.5f), false);
        demon.AddComponent<Rigidbody>().isKinematic = true;
        s.Demon = demon.AddComponent<DemonControl>();
        GameObject model = Obj("DemonModel", demon.transform);
        Animator animator = model.AddComponent<Animator>();
        AudioSource playerAudio = model.AddComponent<AudioSource>();
        playerAudio.clip = Sound("Wings");
        Obj("Body", model.transform).AddComponent<PlayerIntro>();

        GameObject cam = Obj("GameCamera", null, new Vector3(0, 2, -5));
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        AudioListener listener = cam.AddComponent<AudioListener>();
        s.Camera = cam.AddComponent<GameCamera>();
        s.Camera.enabled = false;
        s.Camera.CamOffsetY = 0.72f;
        cam.AddComponent<GameCameraDuck>();

        GameObject managers = Obj("Managers");
        GameStatistics stats = managers.AddComponent<GameStatistics>();
        s.Difficulty = managers.AddComponent<GameDifficulty>();
        s.Shields = managers.AddComponent<ShieldManager>();
        managers.AddComponent<PowerUpManager>();
        managers.AddComponent<PortalManager>();
        GameplayAnalytics analytics = managers.AddComponent<GameplayAnalytics>();
        s.GameOver = managers.AddComponent<GameOverManager>();
        s.Pause = managers.AddComponent<PauseManager>();
        s.Swipes = managers.AddComponent<SwipeDetection>();
        s.Tutorial = managers.AddComponent<TutorialManager>();
        ObsticalDetector detector = managers.AddComponent<ObsticalDetector>();
        s.Currency = managers.AddComponent<CurrencySystem>();
        AchievementsControl achievements = managers.AddComponent<AchievementsControl>();
        achievements.achievementSets = new[]
        {
            Achievements("Distance", 100, 500, 1000),
            Achievements("Dodges", 5, 20, 50)
        };
        MainMenuControl menuControl = managers.AddComponent<MainMenuControl>();
        SkyboxManager sky = managers.AddComponent<SkyboxManager>();
        Set(sky, "skyBox_FireMat", Mat("Sky Fire"));
        Set(sky, "skyBox_IceMat", Mat("Sky Ice"));
        Set(sky, "skyBox_SpaceMat", Mat("Sky Space"));
        Set(managers.AddComponent<AmbientManager>(), "VignetteMat", Mat("Vignette"));

        GameObject sound = Obj("Sound");
        sound.AddComponent<AudioSource>();
        SoundManager music = sound.AddComponent<SoundManager>();
        Set(music, "MenuAudio", Sound("Menu Music"));
        Set(music, "GamePlayAudio", Sound("Gameplay Music"));
        music.audioListener = listener;
        music.m_PlayerAudioSource = playerAudio;

        GameObject trackObj = Obj("Track");
        s.Track = trackObj.AddComponent<TrackManagement>();
        s.Track.TrackBlockInstanceCount = 6;
        // A world runs longer than the 300 units laid ahead, so the world chosen after a portal
        // is still the next one when the cart reaches the portal's gate.
        s.Track.ChangeWorldAfter = 400;
        BuildBlocks(s.Track);

        BuildHud(s, managers);

        // What the Inspector wires between them.
        s.Cart.trackManagement = s.Track;
        s.Cart.DM = s.Demon;
        s.Cart.GS = stats;
        s.Cart.GD = s.Difficulty;
        s.Cart.DemonAnimator = new[] { animator };
        s.Demon.SD = s.Swipes;
        s.Demon.TT = detector;
        s.Demon.anim = animator;
        s.Demon.Demon = model.transform;
        s.Camera.Target = cart.transform;
        s.Camera.DM = s.Demon;
        s.Camera.PC = s.Cart;
        s.Camera.trackManagement = s.Track;
        stats.Demon = s.Demon;
        stats.DemonCart = s.Cart;
        s.Difficulty.DC = s.Demon;
        s.Tutorial.SwipeDetection = s.Swipes;
        s.Tutorial.DemonController = s.Demon;
        Set(s.Tutorial, "SwipeDirectionList", new[] { TutorialManager.SwipeDirection.Left, TutorialManager.SwipeDirection.Right,
            TutorialManager.SwipeDirection.Up, TutorialManager.SwipeDirection.Down });
        detector.SD = s.Swipes;
        detector.DC = s.Demon;
        detector.TM = s.Track;
        detector.PC = s.Cart;
        detector.GC = s.Camera;
        s.GameOver.SpaceStationPortal = PortalPrefab();
        s.GameOver.ObsticalDetectorScript = detector;
        s.GameOver.cameraOverride = s.Camera;
        s.GameOver.trackOverride = s.Track;
        s.GameOver.diffOverride = s.Difficulty;
        s.GameOver.cartOverride = s.Cart;
        s.GameOver.demonOverride = s.Demon;
        Set(s.GameOver, "gameplayAnalytics", analytics);
        Set(s.Pause, "pauseButtons", new[] { s.PauseButton });
        Set(s.Pause, "playerAnimator", animator);
        menuControl.MainMenu = s.MainMenu;
        return s;
    }

    static void BuildHud(GameSceneRefs s, GameObject managers)
    {
        GameObject hud = Obj("Hud");
        hud.AddComponent<RectTransform>();
        hud.AddComponent<Canvas>();
        HudManager hudManager = hud.AddComponent<HudManager>();
        RectTransform arrow = Rect("Arrow", hud.transform, new Vector2(400, 360), new Vector2(64, 64));
        arrow.gameObject.AddComponent<Image>();
        RectTransform score = Rect("Score", hud.transform, new Vector2(400, 450), new Vector2(200, 40));
        score.gameObject.AddComponent<Text>();
        RectTransform shield = Rect("Shield", hud.transform, new Vector2(80, 450), new Vector2(140, 40));
        shield.gameObject.AddComponent<Text>();
        RectTransform tutArrow = Rect("TutorialArrow", hud.transform, new Vector2(400, 240), new Vector2(128, 128));
        tutArrow.gameObject.AddComponent<Image>();
        RectTransform tutBack = Rect("TutorialBackground", hud.transform, new Vector2(400, 240), new Vector2(800, 480));
        tutBack.gameObject.AddComponent<Image>();
        Set(hudManager, "ArrowObject", arrow.gameObject);
        Set(hudManager, "ScoreUIFieldObj", score.gameObject);
        Set(hudManager, "ShieldFieldObj", shield.gameObject);
        Set(hudManager, "TutorialArrowObj", tutArrow.gameObject);
        Set(hudManager, "TutorialBackgroundObj", tutBack.gameObject);

        // The pause button; the device's back key presses it too.
        RectTransform pause = Rect("PauseButton", hud.transform, new Vector2(760, 440), new Vector2(60, 60));
        pause.gameObject.AddComponent<Image>();
        s.PauseButton = pause.gameObject.AddComponent<Button>();
        DeviceButton back = pause.gameObject.AddComponent<DeviceButton>();
        back.calledBy = DeviceButton.DeviceButtonListenTo.Back;
        back.oneTimePress = false;
        s.Buttons.Add(s.PauseButton);

        // The main menu's Play button. Its onClick holds what the menu's Inspector event did:
        // hide the menu, start the music and start the game (a second run goes through
        // StartGameplay, since StartGame runs only once per scene).
        RectTransform menu = Rect("MainMenu", hud.transform, Vector2.zero, Vector2.zero);
        s.MainMenu = menu.gameObject;
        RectTransform play = Rect("PlayButton", menu, new Vector2(400, 240), new Vector2(200, 80));
        play.gameObject.AddComponent<Image>();
        s.PlayButton = play.gameObject.AddComponent<Button>();
        s.Buttons.Add(s.PlayButton);
        bool played = false;
        s.PlayButton.onClick.AddListener(delegate
        {
            s.MainMenu.SetActive(false);
            if (PlayerPrefsSecure.GetInt("tutorial") != 1)
            {
                GameState.Instance.TriggerFirstTimePlay();
            }
            SoundManager.Instance.PlayGameplayTrack();
            if (played)
            {
                GameControl.inst.StartGameplay();
            }
            else
            {
                GameControl.inst.StartGame();
            }
            played = true;
        });
        // Back in the station after a game over, the menu shows again.
        s.State.Event_GameOver += delegate { s.MainMenu.SetActive(true); };

        GameObject fade = Rect("Fader", hud.transform, new Vector2(400, 240), new Vector2(800, 480)).gameObject;
        fade.AddComponent<Image>();
        s.GameOver.FaderScreenScript = fade.AddComponent<CustomFader>();
    }

    // One achievement set (type 0 distance, type 1 dodges in a row): a level per target.
    static AchievementSet Achievements(string title, params int[] targets)
    {
        AchievementSet set = new AchievementSet { title = title, levels = new AchievementSet.Level[targets.Length] };
        for (int i = 0; i < targets.Length; i++)
        {
            set.levels[i] = new AchievementSet.Level { title = title + " " + (i + 1), description = "Reach " + targets[i], target = targets[i] };
        }
        return set;
    }

    // Persistent objects (Resources/GlobalObjects): the sound effects and the real-time clock.
    static GameObject GlobalObjects()
    {
        GameObject go = Obj("GlobalObjects");
        GlobalSounds sounds = go.AddComponent<GlobalSounds>();
        string[] names = { "Avoid", "Crash", "Swipe", "Click", "ClickUp", "LowHealthWarning" };
        sounds.sounds = new GlobalSounds.NamedSound[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sounds.sounds[i] = new GlobalSounds.NamedSound { name = names[i], clip = Sound(names[i]) };
        }
        go.AddComponent<TimescaleIndependent>();
        EngineHost.MakePrefab(go);
        return go;
    }

    static GameObject PortalPrefab()
    {
        GameObject portal = Obj("SpaceStationPortal");
        Obj("Ring", portal.transform);
        EngineHost.MakePrefab(portal);
        return portal;
    }

    static void BuildBlocks(TrackManagement track)
    {
        Transform[] p;

        // The station: the cart starts here; the intro animation plays on it and its exit
        // gate lets the demon take control.
        GameObject station = Block("Station", 20, 0, out p);
        Animation intro = station.AddComponent<Animation>();
        intro.AddClip(Clip("introAnim", 2.5f), "introAnim");
        StartBlock startBlock = station.AddComponent<StartBlock>();
        Set(startBlock, "animation", intro);
        startBlock.introMainTransform = Obj("IntroCamera", station.transform, new Vector3(0, 2, -4)).transform;
        station.AddComponent<IntroEvents>();
        Gate(station, "StationExit", p[3], 0, 1).AddComponent<ActivateBoost>();
        track.IntroTrackSections = new[] { Entry(station, TrackBlock.WorldType.Start) };

        // The tutorial: at each notifier the game waits for one swipe, then the obstacle
        // right behind it needs that move.
        GameObject tutorial = Block("Tutorial", 100, 0, out p);
        int[][] tutorialGrids = { LeftOpen, NotLeft, TopOpen, BottomOpen };
        for (int i = 0; i < 4; i++)
        {
            Transform at = p[3 + 4 * i];
            Gate(tutorial, "Notifier", at, 0, 1).AddComponent<TutorialNotifier>();
            // Jumps last a few physics steps, so up and down obstacles sit right at the notifier.
            Dodge(tutorial, at, i < 2 ? 3f : 0.15f, tutorialGrids[i]);
        }
        track.TutorialTrackSections = new[] { Entry(tutorial, TrackBlock.WorldType.Tutorial) };

        track.SpaceTrackSections = World("Space", TrackBlock.WorldType.Space, 15);
        track.FireTrackSections = World("Fire", TrackBlock.WorldType.Fire, 25);
        track.IceTrackSections = World("Ice", TrackBlock.WorldType.Ice, -20);
        track.PortalTrackSections = new[]
        {
            Portal("Space Portal", TrackBlock.WorldType.SpacePortal),
            Portal("Fire Portal", TrackBlock.WorldType.FirePortal),
            Portal("Ice Portal", TrackBlock.WorldType.IcePortal)
        };
    }

    // Two blocks for a world: a straight one and a curve.
    static TrackBlock[] World(string name, TrackBlock.WorldType world, float turn)
    {
        Transform[] p;
        GameObject straight = Block(name + " Straight", 50, 0, out p);
        Dodge(straight, p[4], 0, SidesOpen);
        Dodge(straight, p[8], 0, CentreOpen);
        GameObject curve = Block(name + " Curve", 50, turn, out p);
        Dodge(curve, p[5], 0, turn > 0 ? RightOpen : LeftOpen);
        return new[] { Entry(straight, world), Entry(curve, world) };
    }

    // Leaving a world: the portal's gate takes the player into the next one.
    static TrackBlock Portal(string name, TrackBlock.WorldType world)
    {
        Transform[] p;
        GameObject block = Block(name, 30, 0, out p);
        Obj("Portal", block.transform, p[3].localPosition);
        Gate(block, "NewWorld", p[3], 0, 1).AddComponent<ForceNewWorld>();
        return Entry(block, world);
    }

    static TrackBlock Entry(GameObject prefab, TrackBlock.WorldType world)
    {
        EngineHost.MakePrefab(prefab);
        return new TrackBlock { Name = prefab.name, world = world, BlockPrefab = prefab.transform };
    }

    // A block: its "Track" child holds the TrackSection and the points, one every 5 units
    // along an arc that turns by `turn` degrees over `length`.
    static GameObject Block(string name, float length, float turn, out Transform[] points)
    {
        GameObject block = Obj(name);
        GameObject track = Obj("Track", block.transform);
        track.AddComponent<TrackSection>();
        int count = Mathf.CeilToInt(length / 5f);
        float step = length / count;
        float dturn = turn / count;
        points = new Transform[count + 1];
        Vector3 pos = Vector3.zero;
        for (int i = 0; i <= count; i++)
        {
            points[i] = Obj("Point" + i, track.transform, pos).transform;
            points[i].rotation = Quaternion.Euler(0, dturn * i, 0);
            pos += Quaternion.Euler(0, dturn * (i + 0.5f), 0) * new Vector3(0, 0, step);
        }
        return block;
    }

    // A trigger box across the track, `ahead` units past a track point, facing along it.
    static GameObject Gate(GameObject block, string name, Transform at, float ahead, float depth)
    {
        GameObject gate = Obj(name, block.transform, at.position + at.rotation * new Vector3(0, 0, ahead));
        gate.transform.rotation = at.rotation;
        Box(gate, new Vector3(4, 4, depth), true);
        return gate;
    }

    static void Dodge(GameObject block, Transform at, float ahead, int[] open)
    {
        DodgeObject dodge = Gate(block, "Obstacle", at, ahead, 1).AddComponent<DodgeObject>();
        foreach (int cell in open)
        {
            dodge.AvoidGrid[cell] = true;
        }
    }
}

// The station's intro animation events: once "introAnim" has played to its end the cart sets
// off, the demon takes swipes, the camera follows and the difficulty loop runs.
public class IntroEvents : MonoBehaviour
{
    bool playing;

    void Update()
    {
        if (GetComponent<Animation>().isPlaying)
        {
            playing = true;
            return;
        }
        if (!playing)
        {
            return;
        }
        playing = false;
        PlayerCart.inst.StartCart();
        PlayerCart.inst.DM.ActivateDemon();
        GameCamera.inst.CameraEndIntro();
        GameDifficulty.inst.StartGame();
    }
}
