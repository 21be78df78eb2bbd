/*
 * Tests menu navigation in a scene made by MenuScene.Build on an 800 by 480 screen. The cases
 * cover opening a child menu and going back, hiding the back button on the first menu, telling
 * taps from drags, and menus missing optional parts. Tap turns an object's world position into a
 * screen point through the scene camera and presses there, sometimes dragging. It then waits a
 * second for the menus to move. Whether a menu is shown is read through MenuSceneRefs.Shown, and
 * whether the back button is shown through its animation timer.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    MenuSceneRefs Scene(bool hideBackOnFirst = false)
    {
        // A fixed screen size keeps the screen points that Tap computes the same on every run.
        EngineHost.SetScreen(800, 480);
        MenuSceneRefs s = null;
        EngineHost.Build(() => s = MenuScene.Build());
        // The flag is set after Build but before any frame runs.
        s.Navigation.hideBackButtonOnFirstMenu = hideBackOnFirst;
        EngineHost.StepSeconds(1f);
        return s;
    }

    // A click on the object where the camera sees it, then time for the menus to move.
    static void Tap(MenuSceneRefs s, Transform target, float dragPixels = 0)
    {
        Vector3 p = s.Camera.WorldToScreenPoint(target.position);
        EngineHost.SetMouse(p, true);
        EngineHost.Step();
        // A drag is split into five equal moves with the button held, for example five steps of
        // -20 pixels for -100. The release happens at the end point.
        for (int i = 1; i <= 5 && dragPixels != 0; i++)
        {
            EngineHost.SetMouse(p + new Vector3(dragPixels * i / 5, 0, 0), true);
            EngineHost.Step();
        }
        EngineHost.SetMouse(p + new Vector3(dragPixels, 0, 0), false);
        EngineHost.StepSeconds(1f);
    }

    static bool BackShown(MenuSceneRefs s)
    {
        // The back button counts as shown only while its position animation's timer is exactly 0.
        return s.BackButton.curveAnimationPosition.GetAnimationTimer() == 0;
    }

    [Fact]
    public void NavigationGoesToAChildMenuAndBack()
    {
        MenuSceneRefs s = Scene();
        Assert.True(MenuSceneRefs.Shown(s.Main));
        Assert.False(MenuSceneRefs.Shown(s.Campaign));
        Assert.True(BackShown(s));

        Tap(s, s.Main.scroller.nodes[0]);
        Assert.True(MenuSceneRefs.Shown(s.Campaign));
        Assert.False(MenuSceneRefs.Shown(s.Main));

        Tap(s, s.BackButton.transform);
        Assert.True(MenuSceneRefs.Shown(s.Main));
        Assert.False(MenuSceneRefs.Shown(s.Campaign));

        // Back from the first menu empties the stack: nothing is left on screen.
        Tap(s, s.BackButton.transform);
        // Back from the first menu shows no menu at all, and the back button is hidden too.
        Assert.DoesNotContain(s.Menus, MenuSceneRefs.Shown);
        Assert.False(BackShown(s));
    }

    [Fact]
    public void BackButtonHiddenOnTheFirstMenuWhenSet()
    {
        MenuSceneRefs s = Scene(hideBackOnFirst: true);
        Assert.True(MenuSceneRefs.Shown(s.Main));
        // With the flag set, the back button starts hidden, shows on a child menu, and hides again
        // on return.
        Assert.False(BackShown(s));

        Tap(s, s.Main.scroller.nodes[1]);
        Assert.True(MenuSceneRefs.Shown(s.Options));
        Assert.True(BackShown(s));

        Tap(s, s.BackButton.transform);
        Assert.False(BackShown(s));
        Assert.False(MenuSceneRefs.Shown(s.Options));
        Assert.True(MenuSceneRefs.Shown(s.Main));
    }

    [Fact]
    public void CampaignMenuActsOnTapsButNotOnDrags()
    {
        MenuSceneRefs s = Scene();
        Tap(s, s.Main.scroller.nodes[0]);

        // A press dragged 100 pixels leaves the campaign menu open and does not open the chapter.
        Tap(s, s.Campaign.scroller.nodes[0], dragPixels: -100);
        Assert.True(MenuSceneRefs.Shown(s.Campaign));
        Assert.False(MenuSceneRefs.Shown(s.Chapter));

        Tap(s, s.Campaign.scroller.nodes[0]);
        Assert.True(MenuSceneRefs.Shown(s.Chapter));

        // Any chapter but the first hides every menu.
        Tap(s, s.BackButton.transform);
        // Node 2 is a chapter other than the first, so every menu hides.
        Tap(s, s.Campaign.scroller.nodes[2]);
        Assert.DoesNotContain(s.Menus, MenuSceneRefs.Shown);
    }

    [Fact]
    public void OptionsMenuActsOnTapsButNotOnDrags()
    {
        MenuSceneRefs s = Scene();
        Tap(s, s.Main.scroller.nodes[1]);
        // The option buttons write to the console. Output is captured for the two taps, and the
        // old writer is restored in finally even if a tap throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Tap(s, s.Options.scroller.nodes[1], dragPixels: 100);
            Tap(s, s.Options.scroller.nodes[0]);
        }
        finally
        {
            Console.SetOut(console);
        }
        // The plain tap on node 0 logs "Option 1 pressed", while the dragged press on node 1 logs
        // no "Option 2 pressed".
        Assert.Contains("Option 1 pressed", log.ToString());
        Assert.DoesNotContain("Option 2 pressed", log.ToString());
    }

    [Fact]
    public void MenusWithoutTheirOptionalPartsStillShowAndTakeTaps()
    {
        // A main menu whose buttons do not scroll, and cutscene borders with no gui parent that
        // slide in at start.
        EngineHost.SetScreen(800, 480);
        MenuSceneRefs s = null;
        CurveAnimationPosition border = null;
        Transform campaignButton = null;
        EngineHost.Build(() =>
        {
            s = MenuScene.Build();
            // The campaign button is saved before the scroller is removed, because Tap needs its
            // transform.
            campaignButton = s.Main.scroller.nodes[0];
            s.Main.scroller = null;
            GameObject go = new GameObject("Borders");
            border = go.AddComponent<CurveAnimationPosition>();
            border.curveAnimations = go.AddComponent<CurveAnimations>();
            border.keyframes = new KeyframesVector3(new[] { new KeyframeVector3(Vector3.zero, 0), new KeyframeVector3(new Vector3(0, 8, 0), 0.5f) });
            border.CreateAnimationCurve();
            CutsceneBorders borders = go.AddComponent<CutsceneBorders>();
            borders.cats = new CurveAnimationTransform[] { border };
            // The borders have no gui parent and are set to display on start.
            borders.displayOnStart = true;
        });
        EngineHost.StepSeconds(1f);
        // After a second, the border rests at its first key, the origin.
        Assert.Equal(Vector3.zero, border.transform.localPosition);

        Tap(s, campaignButton);
        // The main menu still opens the campaign from a tap even without its scroller.
        Assert.True(MenuSceneRefs.Shown(s.Campaign));
    }
}
