/*
 * Tests of assorted gameplay and UI widgets, some in a game scene and some on a bare engine. They
 * cover the life bar and speed lines reacting to dodges and crashes, the distance dial, the touch
 * spinner, a world-to-screen overlay, two layout helpers, timed repooling, the wandering reticle,
 * per-frame movers, trail replacement, time-scale easing and the stored performance level. Near,
 * MainCamera and Obstacle are small builders the tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBits;

public class WidgetTests : GameSceneTest
{
    /// <summary>
    /// True when two points are within the given distance, 0.01 by default; Vector2 arguments
    /// convert to Vector3 with z 0.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b, float within = 0.01f)
    {
        return Vector3.Distance(a, b) <= within;
    }

    /// <summary>
    /// A camera at z -10 tagged MainCamera, so a lookup of the main camera by tag finds it.
    /// </summary>
    static Camera MainCamera()
    {
        GameObject cam = Obj("MainCamera", null, new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        return cam.AddComponent<Camera>();
    }

    /// <summary>
    /// An obstacle whose nine dodge-grid cells are all open or all blocked, so a dodge either
    /// always clears it or never does.
    /// </summary>
    static DodgeObject Obstacle(bool open)
    {
        DodgeObject dodge = Obj("Obstacle").AddComponent<DodgeObject>();
        for (int i = 0; i < 9; i++)
        {
            dodge.AvoidGrid[i] = open;
        }
        return dodge;
    }

    [Fact]
    public void DodgeShowsSpeedLinesAndACrashEmptiesTheLifeBar()
    {
        LifeBar bar = null;
        SpeedLineControl lines = null;
        Transform[] blobs = null;
        GameSceneRefs s = Scene(play: false, setup: g =>
        {
            blobs = new[] { Obj("Blob0").transform, Obj("Blob1").transform };
            bar = Obj("LifeBar").AddComponent<LifeBar>();
            bar.LifeBlobs = blobs;
            bar.Demon = g.Demon;
            bar.LifeDisapear = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            // HudWarning and Lines are MeshRenderers on the widgets' own objects; only their
            // materials are read.
            bar.HudWarning = bar.gameObject.AddComponent<MeshRenderer>();
            lines = Obj("SpeedLines", g.Camera.transform).AddComponent<SpeedLineControl>();
            lines.DC = g.Demon;
            lines.LineVisablity = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            lines.Lines = lines.gameObject.AddComponent<MeshRenderer>();
        });
        int deaths = 0;
        bar.DemonDeath += () => deaths++;
        // The speed lines stay off until a dodge.
        Assert.False(lines.enabled);

        // An all-open obstacle is a clean dodge: the lines come on near z -2, and with visibility
        // falling from 1 to 0 their alpha is about 0.5 at 0.25 s, so they are off again by 0.55 s.
        s.Demon.AvoidObject(Obstacle(true));
        EngineHost.StepSeconds(0.25f);
        Assert.InRange(lines.transform.localPosition.z, -2.2f, -1.8f);
        Assert.InRange(lines.Lines.material.GetColor("_TintColor").a, 0.4f, 0.6f);
        EngineHost.StepSeconds(0.3f);
        Assert.False(lines.enabled);
        Assert.Equal(0, deaths);

        // A blocked obstacle is a crash, and one step is enough to raise DemonDeath.
        s.Demon.AvoidObject(Obstacle(false));
        EngineHost.Step();
        Assert.Equal(1, deaths);
        Assert.Equal(Color.black, bar.HudWarning.material.GetColor("_Color"));
        EngineHost.StepSeconds(0.6f);
        // By 0.6 s the disappear curve has shrunk the second blob's scale to (1,0,0).
        Assert.Equal(new Vector3(1, 0, 0), blobs[1].localScale);
        // A further crash does not raise DemonDeath a second time.
        s.Demon.AvoidObject(Obstacle(false));
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void NumberDialTurnsItsWheelsToTheDistanceTravelled()
    {
        NumberDial dial = null;
        GameSceneRefs s = Scene(play: false, setup: g =>
        {
            dial = Obj("Dial").AddComponent<NumberDial>();
            dial.PC = g.Cart;
            dial.Digits = 3;
            GameObject wheel = Obj("Wheel", dial.transform, new Vector3(5, 0, 0));
            wheel.AddComponent<MeshRenderer>();
            wheel.AddComponent<CylinderCounter>();
            // The dial builds Digits wheels from this one template, read back through its CC
            // field.
            dial.Wheel = wheel.transform;
        });
        s.Cart.StartCart();
        // Worked: 2.5 s at 5 units a second is 12.5 units; disabling the cart then stops the count
        // while the wheels settle.
        EngineHost.StepSeconds(2.5f);     // 5 units a second
        s.Cart.enabled = false;
        EngineHost.StepSeconds(1.1f);     // a wheel turns half round a second
        CylinderCounter[] wheels = Get<CylinderCounter[]>(dial, "CC");
        // The offsets step by 0.1 per digit, so the digits 0, 1 and 2 read 0.8, 0.9 and 1.0.
        float[] offsets = { 0.8f, 0.9f, 1f };   // 012
        for (int i = 0; i < 3; i++)
        {
            // Wheel i sits i units left of the template's x of 5.
            Assert.Equal(5f - i, wheels[i].transform.position.x);
            Assert.InRange(wheels[i].GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").y, offsets[i] - 0.001f, offsets[i] + 0.001f);
        }
    }

    [Fact]
    public void TouchSpinnerSpinsOnASwipeAcrossItThenSlowsToAStop()
    {
        EngineHost.SetScreen(800, 480);
        TouchSpinner spinner = null;
        GameObject hint = null;
        EngineHost.Build(() =>
        {
            MainCamera();
            GameObject wheel = Obj("Wheel");
            // The Box helper gives the wheel a 4 by 4 by 1 box.
            Box(wheel, new Vector3(4, 4, 1), false);
            hint = Obj("SwipeHint");
            hint.AddComponent<MeshRenderer>();
            spinner = wheel.AddComponent<TouchSpinner>();
            spinner.swipeCTA = hint;
            spinner.toSpin = wheel.transform;
            spinner.inertiaAmount = 200;
            spinner.particles = wheel.AddComponent<ParticleSystem>();
        });
        // The swipe hint is hidden at first and appears after about 5 s without input.
        EngineHost.Step();
        Assert.False(hint.activeSelf);
        EngineHost.StepSeconds(5.1f);
        Assert.True(hint.activeSelf);

        // A press at the screen centre, released 200 pixels to the right, is a swipe across the
        // wheel and hides the hint.
        EngineHost.SetMouse(new Vector3(400, 240), true);
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(600, 240), false);
        EngineHost.Step();
        Assert.False(hint.activeSelf);
        // 350 degrees a second, slowing by 200 a second: about 306 degrees clockwise in all.
        EngineHost.StepSeconds(2f);
        float angle = spinner.transform.eulerAngles.z;
        // Worked: spinning at 350 a second and slowing by 200 per second stops after 1.75 s,
        // having turned 350 × 1.75 / 2 ≈ 306 degrees clockwise, which leaves z near 360 − 306 =
        // 54.
        Assert.InRange(angle, 45f, 65f);
        EngineHost.Step(10);
        // Ten more steps leave the angle unchanged, so the spinner has stopped.
        Assert.Equal(angle, spinner.transform.eulerAngles.z);
    }

    [Fact]
    public void ObjectOverlayFollowsItsTargetOnScreenAndGoesWhenItIsLost()
    {
        EngineHost.SetScreen(800, 480);
        ObjectOverlay overlay = null, rear = null;
        GameObject target = null;
        EngineHost.Build(() =>
        {
            MainCamera();
            target = Obj("Target");
            // The canvas rect is centred at (400,240) with the screen's 800 by 480 size.
            RectTransform canvas = Rect("Canvas", null, new Vector2(400, 240), new Vector2(800, 480));
            canvas.gameObject.AddComponent<Canvas>();
            overlay = Rect("Marker", canvas, Vector2.zero, new Vector2(20, 20)).gameObject.AddComponent<ObjectOverlay>();
            overlay.target = target;
            overlay.DestroyOnLostTarget = true;
            // A target 20 behind the camera: its mirrored screen point falls inside the canvas.
            rear = Rect("RearMarker", canvas, Vector2.zero, new Vector2(20, 20)).gameObject.AddComponent<ObjectOverlay>();
            rear.target = Obj("Behind", null, new Vector3(0, 5, -30));
        });
        List<string> seen = new List<string>();
        overlay.OnTrackingFound.AddListener(() => seen.Add("found"));
        overlay.OnTrackingLost.AddListener(() => seen.Add("lost"));
        // A target 10 ahead on z is 20 from the camera at the screen centre, and within two steps
        // the overlay reports it found.
        target.transform.position = new Vector3(0, 0, 10);
        EngineHost.Step(2);
        Assert.Equal(new[] { "found" }, seen);
        Assert.Equal(ObjectOverlay.TrackingStates.Lost, rear.TrackingState);

        target.transform.position = new Vector3(0, -5, 10);    // 5 of the 11.5 units below the centre at 20 away
        EngineHost.Step();
        // Worked: Unity's default 60-degree field of view spans 20 × tan 30 ≈ 11.55 units above
        // the centre at 20 away, so y is −240 × 5 / 11.55 ≈ −103.9.
        Assert.True(Near(new Vector2(0, -103.9f), ((RectTransform)overlay.transform).anchoredPosition, 1f));
        // A target far to the side leaves the view; the overlay reports lost and, with
        // DestroyOnLostTarget set, is destroyed.
        target.transform.position = new Vector3(100, 0, 10);
        EngineHost.Step(2);
        Assert.Equal(new[] { "found", "lost" }, seen);
        Assert.True(overlay == null);
    }

    [Fact]
    public void LayoutHelpersSizeGridCellsAndRowWidthFromTheChildren()
    {
        AutoGridLayout grid = null;
        LayoutElement row = null;
        EngineHost.Build(() =>
        {
            RectTransform g = Rect("Grid", null, Vector2.zero, new Vector2(300, 200));
            for (int i = 0; i < 7; i++)
            {
                Rect("Cell" + i, g, Vector2.zero, Vector2.zero);
            }
            grid = g.gameObject.AddComponent<AutoGridLayout>();
            grid.spacing = new Vector2(10, 10);
            RectTransform r = Rect("Row", null, Vector2.zero, new Vector2(10, 10));
            Rect("Icon", r, Vector2.zero, new Vector2(100, 40));
            Rect("Label", r, Vector2.zero, new Vector2(50, 40)).gameObject.SetActive(false);
            row = r.gameObject.AddComponent<LayoutElement>();
            r.gameObject.AddComponent<ForceWidthFromChildren>();
        });
        // The grid's mode fields are set through the Set helper, which takes each field by name.
        Set(grid, "m_IsColumn", true);
        Set(grid, "m_Column", 3);
        grid.CalculateLayoutInputHorizontal();
        // Worked, columns: 7 cells in 3 columns need 3 rows; the width is (300 − 2 × 10) / 3 and
        // the height is (200 − 2 × 10) / 3 = 60.
        Assert.Equal(new Vector2(280f / 3, 60), grid.cellSize);    // 3 columns, 3 rows
        Set(grid, "m_IsColumn", false);
        Set(grid, "m_Row", 2);
        grid.CalculateLayoutInputHorizontal();
        // Worked, rows: 7 cells in 2 rows need 4 columns; the width is (300 − 3 × 10) / 4 = 67.5
        // and the height is (200 − 10) / 2 = 95.
        Assert.Equal(new Vector2(67.5f, 95), grid.cellSize);       // 4 columns, 2 rows

        // The row's minWidth is filled a frame late: still −1 after the first step, then 160 after
        // the second.
        EngineHost.Step();
        Assert.Equal(-1f, row.minWidth);
        EngineHost.Step();
        Assert.Equal(160f, row.minWidth);
    }

    [Fact]
    public void RePoolPutsTheObjectAwayFiveSecondsAfterEachEnable()
    {
        GameObject spark = null;
        EngineHost.Build(() => spark = Obj("Spark"));
        // RePool is added after Build, so its count starts from this point.
        spark.AddComponent<RePool>();
        // Re-enabling at 3 s restarts the five-second count: the spark is still active 4.9 s later
        // and off by 5.1 s.
        EngineHost.StepSeconds(3f);
        spark.SetActive(false);
        spark.SetActive(true);
        EngineHost.StepSeconds(4.9f);
        Assert.True(spark.activeSelf);
        EngineHost.StepSeconds(0.2f);
        Assert.False(spark.activeSelf);
    }

    [Fact]
    public void ReticleWandersInsideTheScreenMarginWithItsCyclingLabel()
    {
        EngineHost.SetScreen(800, 480);
        ReticleMove reticle = null;
        Text label = null;
        EngineHost.Build(() =>
        {
            label = Obj("Label").AddComponent<Text>();
            reticle = Obj("Reticle").AddComponent<ReticleMove>();
            reticle.followText = label;
            reticle.unicodeData = new[] { "A", "B", "C" };
        });
        Vector3 last = Vector3.zero;
        for (int leg = 0; leg < 2; leg++)
        {
            // Each leg takes about 2 s; after each one the reticle has moved and its label sits
            // 100 right of and 100 below it.
            EngineHost.StepSeconds(2.05f);
            Vector3 p = reticle.transform.position;
            // The reticle stays at least 128 pixels from each edge of the 800 by 480 screen.
            Assert.InRange(p.x, 128f, 672f);
            Assert.InRange(p.y, 128f, 352f);
            Assert.False(Near(last, p, 1f));
            Assert.True(Near(new Vector3(p.x + 100, p.y - 100, 0), label.transform.position, 5f));
            last = p;
        }
        string shown = label.text;
        Assert.Contains(shown, reticle.unicodeData);
        // Seven steps are enough for the label to cycle to another entry.
        EngineHost.Step(7);
        Assert.NotEqual(shown, label.text);
    }

    [Fact]
    public void FrameMoversTurnScrollAndFloatAtTheirRates()
    {
        Camera cam = null;
        RotateObject coin = null;
        RawImage stars = null;
        TextFloat points = null;
        EngineHost.Build(() =>
        {
            cam = MainCamera();
            coin = Obj("Coin").AddComponent<RotateObject>();
            coin.Speed = 90;
            stars = Obj("Stars").AddComponent<RawImage>();
            UVScroll scroll = stars.gameObject.AddComponent<UVScroll>();
            scroll.autoScroll = true;
            scroll.scrollDirection = new Vector2(0.5f, -0.25f);
            // Points starts 5 along z; it is later found parented to the camera.
            points = Obj("Points", null, new Vector3(0, 0, 5)).AddComponent<TextFloat>();
            points.speed = 2;
            points.liveTime = 2;
        });
        // One step runs first, so the start values are read after the components have started.
        EngineHost.Step();
        Vector3 facing = coin.transform.forward;
        float height = points.transform.position.y;
        EngineHost.StepSeconds(1f);
        // At 90 degrees a second about y, one second turns the coin's forward a quarter turn while
        // up stays up.
        Assert.True(Near(Quaternion.Euler(0, 90, 0) * facing, coin.transform.forward));
        Assert.True(Near(Vector3.up, coin.transform.up));
        Assert.InRange(stars.uvRect.x, 0.49f, 0.51f);
        // A scroll of −0.25 on y reads as 0.75, so the offset wraps into the 0 to 1 range.
        Assert.InRange(stars.uvRect.y, 0.74f, 0.76f);
        Assert.Same(cam.transform, points.transform.parent);
        // Rising at 2 a second for 1 s lifts it about 2; with a liveTime of 2 it is destroyed by
        // about 2 s in all.
        Assert.InRange(points.transform.position.y - height, 1.9f, 2.05f);
        EngineHost.StepSeconds(1.05f);
        Assert.True(points == null);
    }

    [Fact]
    public void TrailManagerKeepsOnlyTheLatestTrailOnTheEngine()
    {
        GameObject fire = Obj("FireTrail"), ice = Obj("IceTrail", null, new Vector3(5, 5, 5));
        ice.transform.localScale = 2 * Vector3.one;
        // Both trails become prefabs; ice carries a position and a scale of 2 that the attached
        // copy must not keep.
        EngineHost.MakePrefab(fire);
        EngineHost.MakePrefab(ice);
        TrailManager trails = null;
        Transform engine = null;
        EngineHost.Build(() =>
        {
            trails = Obj("Cart").AddComponent<TrailManager>();
            engine = Obj("LeftEngine", trails.transform, new Vector3(-1, 0, 2)).transform;
            Set(trails, "leftEngine", engine);
        });
        // Two SetTrail calls in a row; after one step only the ice trail remains under the engine.
        trails.SetTrail(fire);
        trails.SetTrail(ice);
        EngineHost.Step();
        Assert.Equal(1, engine.childCount);
        foreach (Transform trail in engine)
        {
            Assert.StartsWith("IceTrail", trail.name);
            // The copy sits at the engine's world position (−1,0,2) with scale 1, not at the
            // prefab's values.
            Assert.Equal(new Vector3(-1, 0, 2), trail.position);
            Assert.Equal(Vector3.one, trail.localScale);
        }
    }

    [Fact]
    public void TimeControlEasesTheTimeScaleToTheLowerTarget()
    {
        TimeControl time = null;
        EngineHost.Build(() => time = Obj("Time").AddComponent<TimeControl>());
        // Easing from 1 down to 0.5 gives about 0.75 at 0.25 s and exactly 0.5 by 0.6 s, after
        // which the component is disabled.
        time.SetGameTime(0.5f);
        EngineHost.StepSeconds(0.25f);
        Assert.InRange(Time.timeScale, 0.7f, 0.8f);
        EngineHost.StepSeconds(0.35f);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(time.enabled);

        // SetMenuTime(0) freezes time; SetMenuTime(1) returns the scale to the game target of 0.5,
        // not to 1.
        time.SetMenuTime(0);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(0f, Time.timeScale);
        time.SetMenuTime(1);
        EngineHost.StepSeconds(0.6f);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Theory]
    [InlineData(-1, 2, true, false)]
    [InlineData(0, 0, false, true)]
    [InlineData(1, 1, true, true)]
    public void PerformanceLevelIsKeptAndSetsTheSceneUp(int stored, int level, bool sunOn, bool flatLight)
    {
        // A stored value of −1 means nothing is saved beforehand, and the level comes out as 2.
        if (stored >= 0)
        {
            PlayerPrefs.SetInt("DevicePerformance", stored);
        }
        Color flat = new Color(0.3f, 0.3f, 0.4f);
        Light sun = null;
        TrackManagement track = null;
        EngineHost.Build(() =>
        {
            GameObject go = Obj("Performance");
            go.AddComponent<PerformanceManagement>();
            sun = Obj("Sun").AddComponent<Light>();
            GameObject trackObj = Obj("Track");
            // An inactive object does not run Awake or Start, so the track's own startup does not
            // run during the build.
            trackObj.SetActive(false);
            track = trackObj.AddComponent<TrackManagement>();
            ConfigureGamePerformance config = go.AddComponent<ConfigureGamePerformance>();
            config.TM = track;
            config.Sun = sun;
            config.WorldLightingColor = flat;
        });
        // Level 2 keeps the sun without flat ambient light, level 0 turns the sun off and uses the
        // flat colour, and level 1 keeps both.
        Assert.Equal(level, PlayerPrefs.GetInt("DevicePerformance"));
        Assert.Equal(sunOn, sun.enabled);
        Assert.Equal(flatLight, RenderSettings.ambientLight == flat);
        // The track's AmountOfTrackRenderer field reads 40 in every case.
        Assert.Equal(40f, Get<float>(track, "AmountOfTrackRenderer"));

        // Incrementing wraps around three levels, so 2 goes to 0.
        PerformanceManagement.IncrementPerformanceLevel();
        Assert.Equal((level + 1) % 3, PlayerPrefs.GetInt("DevicePerformance"));
        Assert.Equal((level + 1) % 3, (int)PerformanceManagement.GetPerformanceLevel());
    }
}
