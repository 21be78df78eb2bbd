/*
 * Runs one scene without a screen through EngineHost. Main makes a temporary save folder and a
 * fixed screen size, registers a builder for scene 0, loads it and, for the game scene, presses
 * Play before reading any commands. Do turns each command into touch and mouse state set on
 * EngineHost, followed by frames stepped through Run. Run also prints every exception the host has
 * collected since the last report. The static fields game and menus hold whichever scene
 * references the builder filled, and PrintState chooses its report by which one is set.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The start: does the engine's part for the game and no more. It builds a scene, runs frames
// on the engine stand-in and turns lines read from standard input into input for them:
//   left | right | up | down   a swipe across the screen centre
//   tap X Y                    a touch (and mouse click) at screen point X,Y (0,0 bottom left)
//   key escape                 the device's back key
//   wait N                     run N frames (60 a second)
//   quit
// After each line it prints one line of state read from the scene.
// Arguments: game (default: a returning player, tutorial done), tutorial (a first-time
// player), menus (the UI kit's example menus).
public static class Program
{
    /// <summary>
    /// Also the basis of the swipe geometry in Do, so a different screen size changes swipe lengths
    /// in pixels along with it.
    /// </summary>
    const int Width = 800;
    const int Height = 480;

    static GameSceneRefs game;
    static MenuSceneRefs menus;
    /// <summary>
    /// How many entries of EngineHost.Exceptions have already been printed; Run prints only the
    /// ones after this index.
    /// </summary>
    static int exceptionsSeen;

    public static int Main(string[] args)
    {
        // Makes float parsing in tap, and the 0.0 formats in the state lines, use a dot whatever
        // the machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string mode = args.Length > 0 ? args[0] : "game";
        if (mode != "game" && mode != "tutorial" && mode != "menus")
        {
            Console.Error.WriteLine("usage: Example [game|tutorial|menus]  (then input lines on stdin)");
            return 1;
        }

        EngineHost.Reset();
        // A new folder for each run under the temp path, so saved data never carries over from one
        // run to the next; it is deleted at exit.
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(EngineHost.PersistentDataPath);
        EngineHost.SetScreen(Width, Height);
        if (mode == "menus")
        {
            // The delegate runs when scene 0 loads, and menus is filled only then.
            EngineHost.RegisterScene(0, delegate { menus = MenuScene.Build(); });
        }
        else
        {
            if (mode == "game")
            {
                // Set before the scene is built, so a plain game run starts with the tutorial
                // done; tutorial mode leaves the key unset.
                PlayerPrefsSecure.SetInt("tutorial", 1);
            }
            EngineHost.RegisterScene(0, delegate { game = GameScene.Build(); });
        }
        EngineHost.LoadScene(0);
        // One frame lets the newly loaded scene run before its buttons are read and pressed.
        Run(1);

        if (game != null)
        {
            Console.WriteLine("[host] Play button at " + Centre(game.PlayButton) + ", pause button at " + Centre(game.PauseButton) + "; pressing Play");
            // Play is clicked directly rather than through a tap, so this works wherever the
            // button sits on screen.
            Click(game.PlayButton);
            Run(1);
        }
        PrintState();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Lower-cased and split on any whitespace with empty pieces dropped, so "  TAP 10   20
            // " becomes tap, 10, 20.
            string[] words = line.Trim().ToLowerInvariant().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
            {
                break;
            }
            // Do returns false only for an unknown or malformed command, and then no state line is
            // printed.
            if (!Do(words))
            {
                Console.WriteLine("[host] unknown input; use left|right|up|down, tap X Y, key escape, wait N, quit");
                continue;
            }
            PrintState();
        }
        // Clean-up is best effort: an IOException leaves the folder behind, but the exit code is
        // still 0.
        try
        {
            Directory.Delete(EngineHost.PersistentDataPath, true);
        }
        catch (IOException)
        {
        }
        return 0;
    }

    static bool Do(string[] words)
    {
        // Swipes cover 30% of the width horizontally (240 px on 800) or 40% of the height
        // vertically (192 px on 480), centred on the screen.
        Vector2 centre = new Vector2(Width / 2f, Height / 2f);
        switch (words[0])
        {
            case "left":
                Swipe(centre + new Vector2(Width * 0.15f, 0), centre - new Vector2(Width * 0.15f, 0));
                return true;
            case "right":
                Swipe(centre - new Vector2(Width * 0.15f, 0), centre + new Vector2(Width * 0.15f, 0));
                return true;
            case "up":
                // Up runs from below the centre to above it, because screen y grows upwards.
                Swipe(centre - new Vector2(0, Height * 0.2f), centre + new Vector2(0, Height * 0.2f));
                return true;
            case "down":
                Swipe(centre + new Vector2(0, Height * 0.2f), centre - new Vector2(0, Height * 0.2f));
                return true;
            case "tap":
                float x, y;
                // Coordinates are screen pixels; a missing or non-numeric one makes the whole line
                // unknown.
                if (words.Length < 3 || !float.TryParse(words[1], out x) || !float.TryParse(words[2], out y))
                {
                    return false;
                }
                Tap(new Vector2(x, y));
                return true;
            case "key":
                if (words.Length < 2 || words[1] != "escape")
                {
                    return false;
                }
                EngineHost.PressKey(KeyCode.Escape);
                Run(1);
                return true;
            case "wait":
                int frames;
                // Negative counts are refused; wait 0 only prints the state again without running
                // a frame.
                if (words.Length < 2 || !int.TryParse(words[1], out frames) || frames < 0)
                {
                    return false;
                }
                Run(frames);
                return true;
        }
        return false;
    }

    // A finger (and the mouse with it) drawn from one point to another over a few frames.
    static void Swipe(Vector2 from, Vector2 to)
    {
        // Five samples at 0, 1/4, 1/2, 3/4 and 1 of the way: Began at the start, Moved three
        // times, Ended at the target. The mouse button is held for all but the last sample.
        const int steps = 4;
        for (int i = 0; i <= steps; i++)
        {
            Vector2 p = Vector2.Lerp(from, to, i / (float)steps);
            TouchPhase phase = i == 0 ? TouchPhase.Began : (i == steps ? TouchPhase.Ended : TouchPhase.Moved);
            EngineHost.SetTouches(Finger(p, phase));
            EngineHost.SetMouse(p, i < steps);
            Run(1);
        }
        // Clearing the touches and running one more frame lets the release be seen, so a swipe
        // takes six frames in all.
        EngineHost.SetTouches();
        Run(1);
    }

    static void Tap(Vector2 p)
    {
        // A tap takes three frames: the press, the release (together with any button click), and
        // then a frame with no touch.
        EngineHost.SetTouches(Finger(p, TouchPhase.Began));
        EngineHost.SetMouse(p, true);
        Run(1);
        EngineHost.SetTouches(Finger(p, TouchPhase.Ended));
        EngineHost.SetMouse(p, false);
        // The UI event system's part: a release over a screen-space button clicks it.
        if (game != null)
        {
            // Every active button whose rect holds the release point gets clicked, so overlapping
            // buttons would all fire; inactive ones are skipped.
            foreach (Button button in game.Buttons)
            {
                if (button != null && button.gameObject.activeInHierarchy && Inside(ScreenRect(button), p))
                {
                    Click(button);
                }
            }
        }
        Run(1);
        EngineHost.SetTouches();
        Run(1);
    }

    static Touch Finger(Vector2 position, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.position = position;
        touch.phase = phase;
        return touch;
    }

    static void Click(Button button)
    {
        PointerEventData click = new PointerEventData();
        click.button = PointerEventData.InputButton.Left;
        // Calls the button's click handler directly, without the event system's raycast.
        button.OnPointerClick(click);
    }

    // The button's rect in screen pixels: anchored positions are pixel offsets from the
    // bottom-left corner, summed up the canvas hierarchy.
    static Rect ScreenRect(Button button)
    {
        RectTransform rect = (RectTransform)button.transform;
        Vector2 centre = Vector2.zero;
        // For example, a button at (100, 50) under a panel at (300, 200) is centred at (400, 250);
        // at size 160x40 its rect spans x 320 to 480 and y 230 to 270.
        for (Transform t = rect; t != null; t = t.parent)
        {
            RectTransform r = t as RectTransform;
            if (r != null)
            {
                centre += r.anchoredPosition;
            }
        }
        return new Rect(centre.x - rect.sizeDelta.x / 2, centre.y - rect.sizeDelta.y / 2, rect.sizeDelta.x, rect.sizeDelta.y);
    }

    static bool Inside(Rect r, Vector2 p)
    {
        // Half-open, so a point on a shared right or top edge belongs to only one of two touching
        // buttons.
        return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
    }

    static string Centre(Button button)
    {
        Rect r = ScreenRect(button);
        return "(" + (r.x + r.width / 2) + ", " + (r.y + r.height / 2) + ")";
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            EngineHost.Step();
        }
        // Prints only exceptions not yet reported, so each one appears once however many times Run
        // is called.
        while (exceptionsSeen < EngineHost.Exceptions.Count)
        {
            Exception e = EngineHost.Exceptions[exceptionsSeen++];
            Console.WriteLine("[host] exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
        }
    }

    static string FirstFrame(Exception e)
    {
        // A null stack trace becomes empty; only the first line, the frame where the exception was
        // thrown, is kept.
        string trace = e.StackTrace ?? "";
        int end = trace.IndexOf('\n');
        return (end < 0 ? trace : trace.Substring(0, end)).Trim();
    }

    static void PrintState()
    {
        // Menus mode has its own report; otherwise the game scene's references are read.
        if (menus != null)
        {
            PrintMenuState();
            return;
        }
        GameSceneRefs g = game;
        // Numbers print with one decimal, for example dist=12.3 speed=8.0; the paused and menu
        // flags are added only when they are true.
        string state = "dist=" + GameStatistics.currentDistance.ToString("0.0")
            + " speed=" + g.Cart.Speed.ToString("0.0")
            + " lane=" + g.Demon.horizontalPos + "," + g.Demon.verticalPos
            + " shields=" + g.Shields.Shield
            + " credits=" + g.Currency.credits
            + " world=" + g.WorldAtCart();
        if (g.Pause.isPaused)
        {
            state += " paused";
        }
        if (g.MainMenu.activeSelf)
        {
            state += " menu";
        }
        Console.WriteLine("state: " + state + " t=" + Time.time.ToString("0.00"));
    }

    static void PrintMenuState()
    {
        string shown = "", moving = "", buttons = "";
        foreach (ExampleLinkedMenu menu in menus.Menus)
        {
            if (MenuSceneRefs.Shown(menu))
            {
                // Names are joined with commas and have their spaces removed, so the state line
                // can still be split on spaces.
                shown += (shown == "" ? "" : ",") + menu.name.Replace(" ", "");
                foreach (Transform node in menu.scroller.nodes)
                {
                    // Each node of a shown menu is given by its screen position rounded to whole
                    // pixels, so a tap can be aimed at it.
                    Vector3 p = menus.Camera.WorldToScreenPoint(node.position);
                    buttons += " " + node.name.Replace(" ", "") + "@" + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
                }
            }
            else if (MenuSceneRefs.Moving(menu))
            {
                moving += (moving == "" ? "" : ",") + menu.name.Replace(" ", "");
            }
        }
        CurveAnimationTransform back = menus.BackButton.curveAnimationPosition;
        // The back button is listed only while its position animation timer reads zero.
        if (back.GetAnimationTimer() == 0)
        {
            Vector3 p = menus.Camera.WorldToScreenPoint(back.transform.position);
            buttons += " Back@" + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y);
        }
        Console.WriteLine("state: menu=" + (shown == "" ? "none" : shown)
            + (moving == "" ? "" : " moving=" + moving)
            + " buttons:" + (buttons == "" ? " none" : buttons)
            + " t=" + Time.time.ToString("0.00"));
    }
}
