using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of the game scene tests: the scene the host program builds (example/GameScene.cs), loaded
/// and started the way the host starts it (Play pressed), with its swipes and clicks.
/// </summary>
public abstract class GameSceneTest : EngineTest
{
    protected GameSceneRefs game;

    // setup runs in the builder, before any Awake (the Inspector's values); beforePlay before Play.
    protected GameSceneRefs Scene(bool tutorialDone = true, bool play = true, Action<GameSceneRefs> setup = null, Action beforePlay = null)
    {
        // Statics a fresh app starts with.
        DemonControl.UsingPowerUp = false;
        DemonControl.hasDisplayedTutorial = false;
        HintScreen.ActiveScreens.Clear();
        EngineHost.SetScreen(800, 480);
        if (tutorialDone)
        {
            PlayerPrefsSecure.SetInt("tutorial", 1);
        }
        EngineHost.RegisterScene(0, () =>
        {
            game = GameScene.Build();
            setup?.Invoke(game);
        });
        EngineHost.LoadScene(0);
        EngineHost.Step();
        beforePlay?.Invoke();
        if (play)
        {
            Click(game.PlayButton);
            EngineHost.Step();
        }
        return game;
    }

    protected static void Click(Button button)
    {
        button.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
    }

    // A finger drawn from the screen centre's one side to the other over a few frames.
    protected static void Swipe(float dx, float dy, int frames = 4)
    {
        Vector2 from = new Vector2(400 - dx / 2, 240 - dy / 2), to = new Vector2(400 + dx / 2, 240 + dy / 2);
        for (int i = 0; i <= frames; i++)
        {
            Vector2 p = Vector2.Lerp(from, to, i / (float)frames);
            Finger(p, i == 0 ? TouchPhase.Began : (i == frames ? TouchPhase.Ended : TouchPhase.Moved));
        }
        EngineHost.SetTouches();
        EngineHost.Step();
    }

    protected static void Finger(Vector2 p, TouchPhase phase)
    {
        EngineHost.SetTouches(new Touch { fingerId = 0, position = p, phase = phase });
        EngineHost.Step();
    }

    protected static void Left() { Swipe(-240, 0); }
    protected static void Right() { Swipe(240, 0); }
    protected static void Up() { Swipe(0, 190); }
    protected static void Down() { Swipe(0, -190); }

    // Frames until done() holds; false when it did not within the time.
    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            EngineHost.Step();
        }
        return done();
    }
}
