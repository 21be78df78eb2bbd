using System.Collections.Generic;
using UnityEngine;
using static SceneBits;

// The objects of the UI kit's example menu scene.
public class MenuSceneRefs
{
    public Camera Camera;
    public MenuNavigation Navigation;
    public ExampleLinkedMenu Main;
    public ExampleCampaignMenu Campaign;
    public ExampleOptionsMenu Options;
    public ExampleLinkedMenu Chapter;
    public ShowHideObject BackButton;
    public List<ButtonUI> Buttons = new List<ButtonUI>();

    public ExampleLinkedMenu[] Menus
    {
        get { return new[] { Main, Campaign, Options, Chapter }; }
    }

    // A menu is on screen when its intro animation rests at its start (the shown pose).
    public static bool Shown(ExampleLinkedMenu menu)
    {
        CurveAnimationTransform anim = menu.introAnimations[0];
        return anim.GetAnimationTimer() == 0 && anim.GetCurveDirection() == CurveDirection.idle;
    }

    public static bool Moving(ExampleLinkedMenu menu)
    {
        CurveAnimationTransform anim = menu.introAnimations[0];
        return anim.GetCurveDirection() == CurveDirection.forward || anim.GetCurveDirection() == CurveDirection.backward;
    }
}

// Builds the UI kit's example menus: MenuNavigation over a main menu leading to a campaign
// menu (a scroller of chapters) and an options menu, with a back button; the buttons are
// ButtonUI colliders found by the ButtonUIManager's raycasts from the menu camera. Menus slide
// in from below the screen and out again.
public static class MenuScene
{
    const int ButtonLayer = 5;

    public static MenuSceneRefs Build()
    {
        MenuSceneRefs s = new MenuSceneRefs();

        GameObject cam = Obj("MenuCamera", null, new Vector3(0, 0, -10));
        cam.tag = "MainCamera";
        s.Camera = cam.AddComponent<Camera>();

        GameObject input = Obj("Input");
        ButtonUIManager buttons = input.AddComponent<ButtonUIManager>();
        buttons.cameras = new[] { s.Camera };
        buttons.cullingMask = 1 << ButtonLayer;
        input.AddComponent<TouchAcceleration>();
        input.AddComponent<TouchDistance>();
        input.AddComponent<TimescaleIndependent>();

        GameObject nav = Obj("MenuNavigation");
        s.Navigation = nav.AddComponent<MenuNavigation>();
        s.Navigation.hideBackButtonOnFirstMenu = false;
        s.Navigation.displayAtStart = true;

        s.Main = Menu<ExampleLinkedMenu>(s, "Main Menu", new[] { "Campaign", "Options" }, 4);
        s.Campaign = Menu<ExampleCampaignMenu>(s, "Campaign Menu", new[] { "Chapter 1", "Chapter 2", "Chapter 3", "Chapter 4" }, 4);
        s.Campaign.scroller.alwaysCenterNearestNode = true;
        s.Options = Menu<ExampleOptionsMenu>(s, "Options Menu", new[] { "Option1", "Option2", "Option3" }, 4);
        s.Chapter = Menu<ExampleLinkedMenu>(s, "Chapter Menu", new string[0], 4);
        s.Main.SetChildMenus(new List<LinkedMenu> { s.Campaign, s.Options });
        s.Campaign.SetChildMenus(new List<LinkedMenu> { s.Chapter });
        s.Navigation.firstMenu = s.Main;

        // Main and campaign buttons pass their index to their menu; option buttons call the
        // options menu's OptionNPressed by name.
        foreach (ExampleLinkedMenu menu in new ExampleLinkedMenu[] { s.Main, s.Campaign })
        {
            for (int i = 0; i < menu.scroller.nodes.Length; i++)
            {
                ButtonIDRouter router = menu.scroller.nodes[i].gameObject.AddComponent<ButtonIDRouter>();
                router.id = i;
                router.menuMessageRecipient = menu;
                ButtonUI button = menu.scroller.nodes[i].GetComponent<ButtonUI>();
                button.scriptWithMethodToInvoke = router;
                button.methodToInvoke = "PassIDToMenu";
            }
        }
        foreach (Transform node in s.Options.scroller.nodes)
        {
            ButtonUI button = node.GetComponent<ButtonUI>();
            button.scriptWithMethodToInvoke = s.Options;
            button.methodToInvoke = node.name + "Pressed";
        }

        // The back button slides in from above the top-left corner.
        GameObject back = Obj("Back", null, new Vector3(-7, 4.5f, 0));
        ButtonUI backButton = Button(s, back, "Back");
        backButton.scriptWithMethodToInvoke = s.Navigation;
        backButton.methodToInvoke = "DisplayPreviousMenu";
        s.BackButton = back.AddComponent<ShowHideObject>();
        s.BackButton.curveAnimationPosition = Slide(back, back.transform.localPosition, new Vector3(-7, 8, 0));
        s.Navigation.backButtonShowHide = s.BackButton;
        return s;
    }

    // A menu: a panel that slides up into view, holding a horizontal scroller whose nodes are
    // the menu's buttons, `spacing` units apart.
    static T Menu<T>(MenuSceneRefs s, string name, string[] buttonNames, float spacing) where T : ExampleLinkedMenu
    {
        GameObject panel = Obj(name);
        T menu = panel.AddComponent<T>();
        menu.menuNavigation = s.Navigation;
        menu.introAnimations = new CurveAnimationTransform[] { Slide(panel, Vector3.zero, new Vector3(0, -12, 0)) };

        GameObject scrollObj = Obj("Scroller", panel.transform);
        Scroller scroller = scrollObj.AddComponent<Scroller>();
        scroller.anchor = Obj("Anchor", scrollObj.transform).transform;
        scroller.scrollDirection = ScrollDirection.horizontal;
        scroller.nodes = new Transform[buttonNames.Length];
        for (int i = 0; i < buttonNames.Length; i++)
        {
            GameObject node = Obj(buttonNames[i], scroller.anchor, new Vector3(i * spacing, 0, 0));
            Button(s, node, buttonNames[i]);
            scroller.nodes[i] = node.transform;
        }
        menu.scroller = scroller;
        return menu;
    }

    static ButtonUI Button(MenuSceneRefs s, GameObject go, string name)
    {
        go.layer = ButtonLayer;
        Box(go, new Vector3(3, 1.5f, 0.2f), false);
        go.AddComponent<MeshRenderer>();
        ButtonUI button = go.AddComponent<ButtonUI>();
        button.materialStates = new[] { Mat(name + " Up"), Mat(name + " Down") };
        s.Buttons.Add(button);
        return button;
    }

    // A position animation from `shown` (time 0) to `hidden` (half a second); it starts
    // hidden.
    static CurveAnimationPosition Slide(GameObject go, Vector3 shown, Vector3 hidden)
    {
        CurveAnimations curves = go.AddComponent<CurveAnimations>();
        CurveAnimationPosition slide = go.AddComponent<CurveAnimationPosition>();
        slide.curveAnimations = curves;
        slide.keyframes = new KeyframesVector3(new[] { new KeyframeVector3(shown, 0), new KeyframeVector3(hidden, 0.5f) });
        slide.CreateAnimationCurve();
        slide.SnapToEnd();
        return slide;
    }
}
