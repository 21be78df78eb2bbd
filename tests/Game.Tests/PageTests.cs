/*
 * Builds small UI scenes inside EngineHost.Build, then advances the engine by frames or seconds
 * and checks which pages are active, where they sit, and which events and clicks fired. Pages are
 * registered by name with a PageSelector through the Pages helper. PageChanger and
 * PageChangerAnimated then find them by the names that PageSwapper and PageSwapperAnimated ask
 * for. The later tests drive input components directly: PlaneButton by touches and mouse,
 * DeviceButton by device keys, BackButton by a mouse press, and SuperButton by pointer events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SceneBits;

public class PageTests : GameSceneTest
{
    /// <summary>
    /// Each entry's page name is the object's own name, so a request for "Home" finds the object
    /// named Home; order is kept and an empty call gives an empty array.
    /// </summary>
    static PageToPrefab[] Pages(params GameObject[] pages)
    {
        PageToPrefab[] list = new PageToPrefab[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            list[i] = new PageToPrefab { page = pages[i].name, prefab = pages[i] };
        }
        return list;
    }

    [Fact]
    public void PageChangerStartsOnItsPageAndSlidesToTheOneNamed()
    {
        // Declared outside the build lambda, which assigns them, so the test body can reach the
        // objects it built.
        GameObject home = null, shop = null;
        PageChanger changer = null;
        PageSwapper toShop = null;
        EngineHost.Build(() =>
        {
            RectTransform root = Rect("Pages", null, Vector2.zero, new Vector2(800, 480));
            home = Rect("Home", root, Vector2.zero, new Vector2(800, 480)).gameObject;
            shop = Rect("Shop", root, Vector2.zero, new Vector2(800, 480)).gameObject;
            toShop = Obj("ShopButton", home.transform).AddComponent<PageSwapper>();
            toShop.newPageName = "Shop";
            toShop.ExitTo = Directions.Left;
            // Both pages are 800 wide, the same as the root, which is where the 800 offset checked
            // below comes from.
            root.gameObject.AddComponent<PageSelector>().pageList = Pages(home, shop);
            changer = root.gameObject.AddComponent<PageChanger>();
            changer.startingPage = "Home";
        });
        // Every page passed to OnChange and OnChangeComplete is recorded in order, so the asserts
        // can show whether a request was acted on or dropped.
        List<GameObject> changed = new List<GameObject>(), completed = new List<GameObject>();
        changer.OnChange += changed.Add;
        changer.OnChangeComplete += completed.Add;
        // One frame lets the changer start up: the starting page is shown and the other is hidden.
        EngineHost.Step();
        Assert.True(home.activeSelf);
        Assert.False(shop.activeSelf);

        // The swapper exits left, so OnChange fires at once with the shop and the shop is placed
        // one page width to the right, ready to slide in.
        toShop.SwapPage();
        Assert.Equal(new[] { shop }, changed);
        Assert.Equal(800f, ((RectTransform)shop.transform).anchoredPosition.x);
        EngineHost.StepSeconds(0.5f);
        // Halfway through the slide the home page is partly off to the left; the wide range leaves
        // room for easing.
        Assert.InRange(((RectTransform)home.transform).anchoredPosition.x, -700f, -100f);
        changer.NewPage(Directions.Right, "Home");      // mid-slide: ignored
        EngineHost.StepSeconds(0.6f);
        // After 1.1 s in total the slide is done, and completion has fired once, for the shop.
        // Change still lists only the shop, so the mid-slide request for Home was neither started
        // nor queued.
        Assert.Equal(new[] { shop }, completed);
        Assert.Equal(new[] { shop }, changed);
        Assert.False(home.activeSelf);
        Assert.Equal(Vector2.zero, ((RectTransform)shop.transform).anchoredPosition);

        changer.NewPage(Directions.Left, "Nowhere");    // not in the selector
        // Waiting longer than a full slide shows that an unknown name starts nothing: the shop
        // stays and no completion fires.
        EngineHost.StepSeconds(1.1f);
        Assert.True(shop.activeSelf);
        Assert.Single(completed);

        // Asking for the page already shown, with a slide or with None, leaves it on screen.
        changer.NewPage(Directions.Left, "Shop");
        // Even given time for a whole slide, asking for the current page leaves it active and at
        // the origin.
        EngineHost.StepSeconds(1.1f);
        Assert.True(shop.activeSelf);
        Assert.Equal(Vector2.zero, ((RectTransform)shop.transform).anchoredPosition);
        // With None there is no slide to wait for, so the check follows at once.
        changer.NewPage(Directions.None, "Shop");
        Assert.True(shop.activeSelf);
    }

    [Fact]
    public void PageChangerWithNoStartingPageShowsThePageAskedForAtOnce()
    {
        GameObject home = null, shop = null;
        PageChanger changer = null;
        EngineHost.Build(() =>
        {
            RectTransform root = Rect("Pages", null, Vector2.zero, new Vector2(800, 480));
            home = Rect("Home", root, Vector2.zero, new Vector2(800, 480)).gameObject;
            shop = Rect("Shop", root, Vector2.zero, new Vector2(800, 480)).gameObject;
            root.gameObject.AddComponent<PageSelector>().pageList = Pages(home, shop);
            changer = root.gameObject.AddComponent<PageChanger>();
        });
        // With no starting page, nothing is shown after startup.
        EngineHost.Step();
        Assert.False(home.activeSelf);

        // None shows the page within the call itself, with no frame stepped.
        changer.NewPage(Directions.None, "Home");
        Assert.True(home.activeSelf);
        // A page shown through None can still be slid away normally.
        changer.NewPage(Directions.Left, "Shop");
        EngineHost.StepSeconds(1.1f);
        Assert.False(home.activeSelf);
        Assert.Equal(Vector2.zero, ((RectTransform)shop.transform).anchoredPosition);
    }

    // A page prefab that enters and leaves with a PageTransitionAnimax (fading in and out) or a
    // PageTransitionAnimation (two clips), and a button that asks for `next`.
    static GameObject AnimatedPage(string name, string next, bool animax)
    {
        // Built with no parent and turned into a prefab below, so the changer works on instances
        // it makes from it and never on this object.
        GameObject page = Rect(name, null, Vector2.zero, new Vector2(800, 480)).gameObject;
        GameObject buttonObject = Obj("Button", page.transform);
        if (animax)
        {
            PageTransitionAnimax t = page.AddComponent<PageTransitionAnimax>();
            // The entrance lasts 0.5 s, and its last two values go from 0 to 1 (1 to 0 for the
            // exit), matching the CanvasGroup alpha the test reads.
            t.entranceAnimation = UIAnimationTests.Timeline(page, 0.5f, UIAnimationTests.Animator(page, Vector3.zero, Vector3.zero, 0, 1));
            // The exit also drops the button 100 down; the entrance leaves the button alone.
            t.exitAnimation = UIAnimationTests.Timeline(page, 0.5f, UIAnimationTests.Animator(page, Vector3.zero, Vector3.zero, 1, 0),
                UIAnimationTests.Animator(buttonObject, Vector3.zero, new Vector3(0, -100, 0), 1, 1));
        }
        else
        {
            PageTransitionAnimation t = page.AddComponent<PageTransitionAnimation>();
            // The clip names are what the test checks to tell which transition is playing.
            t.entranceAnimation = Clip("Enter", 0.5f);
            t.exitAnimation = Clip("Exit", 0.5f);
        }
        PageSwapperAnimated button = buttonObject.AddComponent<PageSwapperAnimated>();
        button.newPageName = next;
        EngineHost.MakePrefab(page);
        return page;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnimatedChangerPlaysTheExitThenBuildsTheNextPageAndItsEntrance(bool animax)
    {
        PageChangerAnimated changer = null;
        EngineHost.Build(() =>
        {
            GameObject root = Rect("Pages", null, Vector2.zero, new Vector2(800, 480)).gameObject;
            // Each page's button asks for the other page, so a page can be told apart by its
            // button's newPageName.
            root.AddComponent<PageSelector>().pageList = Pages(AnimatedPage("Home", "Shop", animax), AnimatedPage("Shop", "Home", animax));
            changer = root.AddComponent<PageChangerAnimated>();
            changer.startingPage = "Home";
        });
        // 0.6 s covers Home's 0.5 s entrance.
        EngineHost.StepSeconds(0.6f);
        // The live page is found through its button, because the changer shows an instance and not
        // the prefab built above.
        GameObject home = changer.GetComponentInChildren<PageSwapperAnimated>().transform.parent.gameObject;
        if (animax)
        {
            Assert.Equal(1f, home.GetComponent<CanvasGroup>().alpha);
        }

        changer.GetComponentInChildren<PageSwapperAnimated>().SwapPage();
        // 0.25 s into the 0.5 s exit, a fade is about half done, hence the 0.3 to 0.7 range.
        EngineHost.StepSeconds(0.25f);
        if (animax)
        {
            Assert.InRange(home.GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
        }
        else
        {
            Assert.Equal("Exit", home.GetComponent<Animation>().clip.name);
            Assert.True(home.GetComponent<Animation>().isPlaying);
        }
        EngineHost.StepSeconds(0.3f);
        // After 0.55 s the exit has ended and the Home instance is destroyed. Unity's == null is
        // true for destroyed objects.
        Assert.True(home == null);
        GameObject shop = changer.GetComponentInChildren<PageSwapperAnimated>().transform.parent.gameObject;
        Assert.Equal("Home", changer.GetComponentInChildren<PageSwapperAnimated>().newPageName);
        if (animax)
        {
            // The Shop entrance has only just begun, so its alpha is still under half.
            Assert.True(shop.GetComponent<CanvasGroup>().alpha < 0.5f);
            EngineHost.StepSeconds(0.6f);
            Assert.Equal(1f, shop.GetComponent<CanvasGroup>().alpha);

            // Back to the start after the exit has played: the exit's pose is undone too.
            Transform shopButton = shop.transform.GetComponentInChildren<PageSwapperAnimated>().transform;
            PageTransitionAnimax transition = shop.GetComponent<PageTransitionAnimax>();
            // Played to the end, the exit leaves the button 100 down, as its timeline sets.
            transition.ExitAnimation();
            EngineHost.StepSeconds(0.6f);
            Assert.Equal(new Vector3(0, -100, 0), shopButton.localPosition);
            // Start is applied within the call, with no frame stepped, and it also undoes the
            // exit's pose on the button.
            transition.Animate(TransitionAnimation.Start);
            Assert.Equal(Vector3.zero, shopButton.localPosition);
        }
        else
        {
            Assert.Equal("Enter", shop.GetComponent<Animation>().clip.name);
            Assert.True(shop.GetComponent<Animation>().isPlaying);
        }
    }

    [Fact]
    public void PlaneButtonClicksWhenPressedAndReleasedOverItOnItsLayer()
    {
        // On an 800 by 480 screen the camera looks straight at the button, so the centre (400,
        // 240) hits it and the corner (10, 10) misses.
        EngineHost.SetScreen(800, 480);
        PlaneButton button = null;
        EngineHost.Build(() =>
        {
            Obj("Sounds").AddComponent<GlobalSounds>();
            Camera cam = Obj("HudCamera", null, new Vector3(0, 0, -10)).AddComponent<Camera>();
            // The blocker lies between the camera and the button and is larger than it. Clicks at
            // the centre still count, so only the button's layer (8) decides the hit.
            Box(Obj("Blocker", null, new Vector3(0, 0, -5)), new Vector3(4, 4, 0.1f), false);
            GameObject plane = Obj("Button");
            plane.layer = 8;
            Box(plane, new Vector3(2, 2, 0.1f), false);
            button = plane.AddComponent<PlaneButton>();
            button.ViewCamera = cam;
        });
        int clicks = 0;
        button.Clicked += () => clicks++;
        Vector2 centre = new Vector2(400, 240), corner = new Vector2(10, 10);

        // The press began off the button, so releasing over it is no click.
        Finger(corner, TouchPhase.Began);
        Finger(centre, TouchPhase.Ended);
        Assert.Equal(0, clicks);
        Finger(centre, TouchPhase.Began);
        Finger(centre, TouchPhase.Ended);
        Assert.Equal(1, clicks);
        // A press released elsewhere is over: a later press elsewhere released here is no click.
        Finger(centre, TouchPhase.Began);
        Finger(corner, TouchPhase.Ended);
        Finger(corner, TouchPhase.Began);
        Finger(centre, TouchPhase.Ended);
        Assert.Equal(1, clicks);

        // Touches are cleared so that from here only the mouse drives the button, through the same
        // sequences as the touches above.
        EngineHost.SetTouches();
        foreach ((Vector2 at, bool held) in new[] { (centre, true), (corner, false), (corner, true), (centre, false) })
        {
            EngineHost.SetMouse(at, held);
            EngineHost.Step();
        }
        Assert.Equal(1, clicks);
        EngineHost.SetMouse(centre, true);
        EngineHost.Step();
        EngineHost.SetMouse(centre, false);
        EngineHost.Step();
        Assert.Equal(2, clicks);
    }

    [Fact]
    public void DeviceButtonPressesItsButtonOnTheDeviceKey()
    {
        Button back = null, menu = null;
        DeviceButton backKey = null;
        EngineHost.Build(() =>
        {
            // The back button keeps the default oneTimePress, while the menu button turns it off.
            back = Obj("Back").AddComponent<Button>();
            backKey = back.gameObject.AddComponent<DeviceButton>();
            backKey.calledBy = DeviceButton.DeviceButtonListenTo.Back;
            menu = Obj("Menu").AddComponent<Button>();
            DeviceButton menuKey = menu.gameObject.AddComponent<DeviceButton>();
            menuKey.calledBy = DeviceButton.DeviceButtonListenTo.Menu;
            menuKey.oneTimePress = false;
        });
        int backs = 0, menus = 0;
        back.onClick.AddListener(() => backs++);
        menu.onClick.AddListener(() => menus++);
        foreach (KeyCode key in new[] { KeyCode.Escape, KeyCode.Escape, KeyCode.Menu, KeyCode.Menu })
        {
            EngineHost.PressKey(key);
            EngineHost.Step();
        }
        // The second Escape did nothing: the first press disabled the back button. Menu, with
        // oneTimePress off, counted both presses.
        Assert.Equal(1, backs);
        Assert.False(back.enabled);
        Assert.Equal(2, menus);

        // Reactivate turns the back button on again, so the next Escape clicks it.
        backKey.Reactivate();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal(2, backs);
    }

    [Fact]
    public void BackButtonClickedLoadsTheFirstSceneInPortrait()
    {
        bool loaded = false;
        // The load of scene 0 is recorded in place of a real scene change.
        EngineHost.RegisterScene(0, () => loaded = true);
        EngineHost.Build(() => Obj("Back").AddComponent<BackButton>());
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        // The button is a tenth of the screen, 20 pixels in from the top left.
        float top = Screen.height;
        // At x 200 the press is outside the button, so holding and releasing there loads nothing.
        EngineHost.SetMouse(new Vector3(200, top - 50), true);
        EngineHost.Step();
        Assert.False(loaded);
        EngineHost.SetMouse(new Vector3(200, top - 50), false);
        EngineHost.Step();
        // At x 50 the press is inside, and the press alone loads the scene, with no release step,
        // and switches to portrait.
        EngineHost.SetMouse(new Vector3(50, top - 50), true);
        EngineHost.Step();
        Assert.True(loaded);
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
    }

    // A SuperButton that keeps the last selection state it was told to show.
    class LookingSuperButton : SuperButton
    {
        /// <summary>
        /// Set by every state change, so a test can read the last look the button was told to show.
        /// </summary>
        public string look;

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            look = state.ToString();
        }
    }

    [Fact]
    public void SuperButtonFiresHoldOnceAndSwallowsThatRelease()
    {
        LookingSuperButton button = null;
        EngineHost.Build(() =>
        {
            button = Obj("Hold").AddComponent<LookingSuperButton>();
            button.holdDuration = 0.5f;
        });
        List<string> seen = new List<string>();
        button.onDown.AddListener(() => seen.Add("down"));
        button.onUp.AddListener(() => seen.Add("up"));
        button.onHold.AddListener(() => seen.Add("hold"));
        PointerEventData left = new PointerEventData { button = PointerEventData.InputButton.Left };
        PointerEventData right = new PointerEventData { button = PointerEventData.InputButton.Right };

        // The right-button press is ignored, so only the left press adds "down".
        button.OnPointerDown(right);
        button.OnPointerDown(left);
        EngineHost.StepSeconds(0.25f);
        // Halfway through the 0.5 s hold the progress reads about 0.5.
        Assert.InRange(button.holdVal, 0.45f, 0.6f);
        EngineHost.StepSeconds(0.3f);
        // The hold fired at about 0.55 s, so this release sends no "up".
        button.OnPointerUp(left);
        Assert.Equal("Normal", button.look);     // the swallowed release still ends the pressed look
        // A short press with no hold reports both down and up.
        button.OnPointerDown(left);
        button.OnPointerUp(left);
        Assert.Equal(new[] { "down", "hold", "down", "up" }, seen);

        // The hold is timed in real time, so it fires while the game is paused.
        Time.timeScale = 0;
        button.OnPointerDown(left);
        // 0.55 s passes the 0.5 s hold even with timeScale at 0.
        EngineHost.StepSeconds(0.55f);
        Assert.Equal(new[] { "down", "hold", "down", "up", "down", "hold" }, seen);
    }
}
