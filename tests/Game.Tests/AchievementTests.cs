/*
 * Checks achievement progress end to end. Distance and dodge-streak events from GameStatistics
 * complete levels once each, raise CompletedAchievement and fill the popup, and completions stay
 * saved across an EngineHost.Reset. The rune control picks only groups that are not yet complete.
 * The end-level menu spawns the demon stone that matches the distance reached, and finding AR
 * portal targets completes the matching portal level. Each test builds its objects inside
 * EngineHost.Build and steps frames before it acts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;
using static SceneBits;

public class AchievementTests : EngineTest
{
    // The game scene (its Distance 100/500/1000 and Dodges 5/20/50 sets) with the HUD's UIScreens and popup.
    static GameStatistics GameWithPopup(out AchievementPopup popup)
    {
        // These are assigned inside the Build callback and read once Build has returned.
        GameSceneRefs game = null;
        AchievementPopup p = null;
        EngineHost.Build(() =>
        {
            game = GameScene.Build();
            p = Popup();
            GameObject ui = Obj("UI");
            UIScreens screens = ui.AddComponent<UIScreens>();
            screens.facebook = ui.AddComponent<FacebookManager>();
            screens.competitionLogic = ui.AddComponent<CompetitionLogic>();
            screens.currency = game.Currency;
            // AchievementsControl and GameStatistics both sit on the Shields object; the helper
            // returns the statistics component from that same object.
            screens.achievementsControl = game.Shields.GetComponent<AchievementsControl>();
            screens.achievementPopup = p;
            GameObject pages = Obj("Pages", ui.transform);
            pages.AddComponent<RectTransform>();
            screens.pageChanger = pages.AddComponent<PageChanger>();
            // No PageSelector is added here, so this line relies on adding PageChanger having
            // already put one on Pages.
            pages.GetComponent<PageSelector>().pageList = new[]
            {
                new PageToPrefab { page = "Create License", prefab = Rect("License", pages.transform, Vector2.zero, Vector2.zero).gameObject },
                new PageToPrefab { page = "Main Menu", prefab = Rect("Menu", pages.transform, Vector2.zero, Vector2.zero).gameObject }
            };
        });
        // Both callers subscribe through AchievementsControl.inst right after this returns, so the
        // instance has to be set by the end of this Step.
        EngineHost.Step();
        popup = p;
        return game.Shields.GetComponent<GameStatistics>();
    }

    static AchievementPopup Popup()
    {
        GameObject go = Obj("AchievementPopup");
        AchievementPopup popup = go.AddComponent<AchievementPopup>();
        popup.iconImage = Obj("Icon", go.transform).AddComponent<Image>();
        popup.titleText = Obj("Title", go.transform).AddComponent<Text>();
        popup.descriptionText = Obj("Description", go.transform).AddComponent<Text>();
        popup.levelText = Obj("Level", go.transform).AddComponent<Text>();
        // The popup starts hidden, so the tests can tell that a completion is what showed it.
        go.SetActive(false);
        return popup;
    }

    /// <summary>
    /// Builds one set with a level per target. Level titles are 1-based, so Levels("Stones", 100,
    /// 500) gives "Stones 1" with target 100 and description "Reach 100", then "Stones 2" with
    /// target 500.
    /// </summary>
    static AchievementSet Levels(string title, params int[] targets)
    {
        AchievementSet set = new AchievementSet { title = title, levels = new AchievementSet.Level[targets.Length] };
        for (int i = 0; i < targets.Length; i++)
        {
            set.levels[i] = new AchievementSet.Level { title = title + " " + (i + 1), description = "Reach " + targets[i], target = targets[i] };
        }
        return set;
    }

    [Fact]
    public void DistanceAndAvoidStreakCompleteEachLevelOnceAndShowThePopup()
    {
        AchievementPopup popup;
        GameStatistics stats = GameWithPopup(out popup);
        var done = new List<(int, int)>();
        AchievementsControl.inst.CompletedAchievement += (type, level) => done.Add((type, level));

        // 60 is below the first distance target of 100.
        stats.CartTraveled(60);
        Assert.Empty(done);
        stats.CartTraveled(60);
        // The second call brings the total to 120 and completes level 0. The third brings it to
        // 130 and must not raise level 0 again, so done holds exactly one entry.
        stats.CartTraveled(10);
        Assert.Equal(new[] { (0, 0) }, done);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Distance 1", popup.titleText.text);
        Assert.Equal("Reach 100", popup.descriptionText.text);

        // A crash breaks the streak: 4 + 4 avoids are no streak of 5, the fifth in a row is.
        for (int i = 0; i < 4; i++) stats.Avoided();
        stats.Crashed();
        for (int i = 0; i < 4; i++) stats.Avoided();
        Assert.Single(done);
        // This is the fifth avoid in a row since the crash, so Dodges level 0 (target 5)
        // completes.
        stats.Avoided();
        Assert.Equal(new[] { (0, 0), (1, 0) }, done);
        // The popup now shows the newest completion instead of the distance one.
        Assert.Equal("Dodges 1", popup.titleText.text);

        // The test expects the popup to have hidden itself within 3.1 seconds of being shown.
        EngineHost.StepSeconds(3.1f);
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void CompletedLevelsAreSavedAndNotRaisedAgainInTheNextRun()
    {
        AchievementPopup popup;
        GameStatistics stats = GameWithPopup(out popup);
        var done = new List<(int, int)>();
        AchievementsControl.inst.CompletedAchievement += (type, level) => done.Add((type, level));
        // One call of 600 passes both 100 and 500, so a single update raises two levels in
        // ascending order.
        stats.CartTraveled(600);
        Assert.Equal(new[] { (0, 0), (0, 1) }, done);
        Assert.Empty(EngineHost.Exceptions);

        // The scene objects are rebuilt, but the test relies on saved completion state surviving
        // EngineHost.Reset.
        EngineHost.Reset();
        done.Clear();
        stats = GameWithPopup(out popup);
        AchievementsControl.inst.CompletedAchievement += (type, level) => done.Add((type, level));
        Assert.True(AchievementsControl.inst.HasAchieved(0, 1));
        // Only level 2 (target 1000) is raised; levels 0 and 1 were saved in the earlier run and
        // are not raised again.
        stats.CartTraveled(1000);
        Assert.Equal(new[] { (0, 2) }, done);
        // A level that was never reached in either run is still unachieved, so the saved state
        // covers only what was actually completed.
        Assert.False(AchievementsControl.inst.HasAchieved(1, 0));
    }

    [Fact]
    public void RandomRuneGroupIsOnlyPickedAmongGroupsNotYetComplete()
    {
        RuneAchievementsControl runes = null;
        EngineHost.Build(() =>
        {
            runes = Obj("Runes").AddComponent<RuneAchievementsControl>();
            runes.achievementSets = new[] { Levels("Protection", 1, 2), Levels("Endurance", 1, 2), Levels("Agility", 1) };
        });
        EngineHost.Step();
        // Protection (both levels) and Agility (its only level) are now complete. Endurance has
        // only level 1 done, so it counts as incomplete; a group is complete only when every level
        // is done, not just its highest.
        runes.achievementSets[0].SetAchieved(0);
        runes.achievementSets[0].SetAchieved(1);
        runes.achievementSets[1].SetAchieved(1);
        runes.achievementSets[2].SetAchieved(0);
        var found = new List<(int, int)>();
        runes.FoundRandomAchievement += (group, achieved) => found.Add((group, achieved));

        for (int i = 0; i < 10; i++) runes.FindRandomUnachieved();
        // Endurance is the only incomplete group, so all ten random picks must land on it.
        Assert.All(found, f => Assert.Equal((1, 1), f));
        Assert.Equal(10, found.Count);

        // With every group complete, FindRandomUnachieved raises nothing.
        runes.achievementSets[1].SetAchieved(0);
        runes.FindRandomUnachieved();
        Assert.Equal(10, found.Count);
    }

    /// <summary>
    /// 50 is below the first target, so no stone appears. 100 meets target 100 exactly, which shows
    /// that targets are inclusive. 600 passes 500, so the highest reached level's stone is shown.
    /// </summary>
    [Theory]
    [InlineData(50, null)]
    [InlineData(100, "Stone 1(Clone)")]
    [InlineData(600, "Stone 2(Clone)")]
    public void EndLevelMenuShowsTheDemonStoneForTheDistance(float distance, string stone)
    {
        LifeBar lives = null;
        Transform stoneParent = null;
        GameObject endMenu = null;
        EngineHost.Build(() =>
        {
            Obj("Sounds").AddComponent<GlobalSounds>();
            GameObject fader = Obj("Fader");
            fader.AddComponent<MeshRenderer>();
            fader.AddComponent<MaterialColorTransition>();
            fader.AddComponent<ScreenTransition>();
            endMenu = Obj("DemonStoneMenu");
            Obj("Menus").AddComponent<MainMenuControl>().DemonStoneEndGameMenu = endMenu;

            DemonStoneAchievementsControl stones = Obj("Stones").AddComponent<DemonStoneAchievementsControl>();
            stones.achievementSets = new[] { Levels("Stones", 100, 500) };
            stones.stonePrefabs = new[] { EngineHost.MakePrefab(Obj("Stone 1")).transform, EngineHost.MakePrefab(Obj("Stone 2")).transform };

            GameObject demon = Obj("Demon");
            demon.SetActive(false);
            GameObject hud = Obj("Hud");
            lives = hud.AddComponent<LifeBar>();
            lives.Demon = demon.AddComponent<DemonControl>();
            // There is a single life blob, and the test expects one LoseLife call to lead to the
            // end menu.
            lives.LifeBlobs = new[] { Obj("Blob", hud.transform).transform };
            lives.HudWarning = hud.AddComponent<MeshRenderer>();

            EndLevelMenu menu = Obj("EndLevel").AddComponent<EndLevelMenu>();
            menu.LB = lives;
            menu.GameCamera = Obj("GameCam").AddComponent<Camera>();
            menu.HudCamera = Obj("HudCam").AddComponent<Camera>();
            menu.EndGameCamera = Obj("EndCam").AddComponent<Camera>();
            menu.DemonCrash = Obj("Crash").AddComponent<Animation>();
            menu.DemonCrash.clip = Clip("DemonCrash", 1);
            stoneParent = Obj("StoneParent").transform;
            CurveAnimationPosition rise = stoneParent.gameObject.AddComponent<CurveAnimationPosition>();
            rise.curveAnimations = stoneParent.gameObject.AddComponent<CurveAnimations>();
            // The stone's parent is to rise from y 0 to y 1 over the curve, and the last assertion
            // checks for that height.
            rise.keyframes = new KeyframesVector3(new[] { new KeyframeVector3(Vector3.zero, 0), new KeyframeVector3(Vector3.up, 1) });
            rise.CreateAnimationCurve();
            menu.demonStoneParent = stoneParent;
        });
        EngineHost.Step();
        // The distance is set after the first frame and before the life is lost.
        GameStatistics.currentDistance = distance;

        lives.LoseLife();
        EngineHost.Step();
        string shown = null;
        // The loop keeps the last child's name, so shown stays null when no stone was spawned.
        foreach (Transform child in stoneParent) shown = child.name;
        Assert.Equal(stone, shown);
        EngineHost.StepSeconds(4.5f);
        Assert.True(endMenu.activeSelf);
        EngineHost.StepSeconds(1);
        // The rise curve should be running upward only when a stone was spawned.
        Assert.Equal(stone != null, stoneParent.GetComponent<CurveAnimationPosition>().GetCurveDirection() == CurveDirection.up);
        // The stone rises to the curve's last key.
        EngineHost.StepSeconds(1);
        // The height is compared to 3 decimal places: 1 with a stone, and unchanged at 0 without
        // one.
        Assert.Equal(stone != null ? 1f : 0f, stoneParent.position.y, 3);
    }

    [Fact]
    public void FoundPortalTargetCompletesItsAchievementOnce()
    {
        AchievementsControl portals = null;
        AchievementPopup popup = null;
        var targets = new Dictionary<string, TrackableBehaviour>();
        EngineHost.Build(() =>
        {
            GameObject ar = Obj("AR");
            portals = ar.AddComponent<AchievementsControl>();
            // Three levels with target 0, titled "Portal 1" to "Portal 3".
            portals.achievementSets = new[] { Levels("Portal", 0, 0, 0) };
            popup = Popup();
            ARCheevos cheevos = ar.AddComponent<ARCheevos>();
            cheevos.achievementsControl = portals;
            cheevos.achievementPopup = popup;
            foreach (string name in new[] { "Portal1", "Portal3", "Poster" })
            {
                GameObject target = Obj(name);
                targets[name] = target.AddComponent<TrackableBehaviour>();
                targets[name].trackableName = name;
                target.AddComponent<DefaultTrackableEventHandler>();
                Obj("Model", target.transform).AddComponent<MeshRenderer>();
            }
        });
        // Level 0 is marked done before the first frame, so finding Portal1 later must not show
        // the popup. Poster matches no portal level and shows nothing either.
        portals.SetAchievementComplete(0, 0);
        EngineHost.Step();

        targets["Poster"].SetStatus(TrackableBehaviour.Status.Tracked);
        targets["Portal1"].SetStatus(TrackableBehaviour.Status.Tracked);
        Assert.False(popup.gameObject.activeSelf);

        targets["Portal3"].SetStatus(TrackableBehaviour.Status.Tracked);
        Assert.True(portals.HasAchieved(0, 2));
        // Completing level 2 leaves level 1 untouched, so earlier levels are not filled in.
        Assert.False(portals.HasAchieved(0, 1));
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Portal 3", popup.titleText.text);
        Assert.Equal("1", popup.levelText.text);

        popup.gameObject.SetActive(false);
        // Losing the target hides its model.
        targets["Portal3"].SetStatus(TrackableBehaviour.Status.NotFound);
        Assert.False(targets["Portal3"].GetComponentInChildren<MeshRenderer>().enabled);
        // Finding Portal3 again does not show the popup, because its level is already achieved.
        targets["Portal3"].SetStatus(TrackableBehaviour.Status.Tracked);
        Assert.False(popup.gameObject.activeSelf);
    }
}
