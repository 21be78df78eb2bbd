/*
 * Tests of the first-time tutorial in a game scene. The run pauses at each notifier until the
 * swipe the arrow shows is made, completion is saved under the "tutorial" key, and a reset before
 * the end starts the tutorial over with nothing saved.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SceneBits;

public class TutorialTests : GameSceneTest
{
    [Fact]
    public void EachNotifierWaitsForTheShownSwipeAndTheEndIsSaved()
    {
        Scene(tutorialDone: false);
        DemonControl demon = game.Demon;
        int avoided = 0, crashed = 0;
        bool completed = false;
        demon.Avoided += () => avoided++;
        demon.Crashed += () => crashed++;
        game.State.Event_CompletedTutorial += () => completed = true;
        // The arrow is read from HudManager's TutorialArrowObj field through the Get helper.
        GameObject arrow = Get<GameObject>(HudManager.Instance, "TutorialArrowObj");

        // Waits up to 12 seconds for the first notifier to pause the run; the cart is then at
        // speed 0.
        Assert.True(RunUntil(() => game.Pause.isPaused, 12));
        Assert.Equal(0, game.Cart.Speed);
        // The first notifier shows the arrow at 270 degrees about z and fully opaque; Left is the
        // swipe that resumes below.
        Assert.Equal(270, Mathf.RoundToInt(arrow.transform.localEulerAngles.z));
        Assert.Equal(1f, arrow.GetComponent<Image>().color.a, 2);
        // The pause button and a wrong swipe leave it waiting.
        Click(game.PauseButton);
        Right();
        Assert.True(game.Pause.isPaused);
        Assert.Equal(0, demon.horizontalPos);
        Left();
        Assert.False(game.Pause.isPaused);
        // The matching swipe resumes at speed 4.8 and moves the demon one lane to -1.
        Assert.Equal(4.8f, game.Cart.Speed);
        Assert.Equal(-1, demon.horizontalPos);

        // Each later notifier takes one swipe, with the demon's lane and row checked right after
        // it.
        var steps = new (Action swipe, int x, int y)[] { (Right, 0, 0), (Up, 0, 1), (Down, 0, -1) };
        foreach (var step in steps)
        {
            Assert.True(RunUntil(() => game.Pause.isPaused, 6));
            // The tutorial flag stays 0 until the last step is done.
            Assert.Equal(0, PlayerPrefsSecure.GetInt("tutorial"));
            step.swipe();
            Assert.False(game.Pause.isPaused);
            Assert.Equal(step.x, demon.horizontalPos);
            Assert.Equal(step.y, demon.verticalPos);
        }
        Assert.True(completed);
        Assert.Equal(1, PlayerPrefsSecure.GetInt("tutorial"));
        Assert.False(demon.overridedTutorial);
        // Control is the player's once the last jump lands.
        EngineHost.Step(10);
        Assert.True(demon.allowControl);
        Assert.Equal(4, avoided);
        Assert.Equal(0, crashed);
    }

    [Fact]
    public void ResetBeforeTheEndStartsTheTutorialOver()
    {
        Scene(tutorialDone: false);
        Assert.True(RunUntil(() => game.Pause.isPaused, 12));
        Left();
        // A menu's quit ends the run early.
        game.State.ForceGameReset();
        // After the reset the second block is the tutorial block again.
        Assert.Equal("Tutorial(Clone)", game.Track.LiveBlocks[1].name);

        Click(game.PlayButton);
        Assert.True(RunUntil(() => game.Pause.isPaused, 12));
        // The restarted tutorial wants Left first again, so Right leaves it paused.
        Right();
        Assert.True(game.Pause.isPaused);
        Left();
        Assert.False(game.Pause.isPaused);
        // A tutorial cut short saves nothing.
        Assert.Equal(0, PlayerPrefsSecure.GetInt("tutorial"));
    }
}
