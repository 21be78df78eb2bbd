using UnityEngine;
using Xunit;
using static SceneBits;

public class GameOverTests : GameSceneTest
{
    [Fact]
    public void EachCrashTakesAShieldAndTheLastOneOpensThePortalHome()
    {
        Scene();
        int crashes = 0;
        bool over = false;
        game.Demon.Crashed += () => crashes++;
        game.State.Event_GameOver += () => over = true;
        Assert.True(RunUntil(() => crashes == 1, 12));
        Assert.Equal(2, game.Shields.Shield);
        Assert.True(RunUntil(() => crashes == 3, 25));
        Assert.Equal(0, game.Shields.Shield);

        // The portal opens ahead, the player loses control, and the fader covers the ride through it.
        GameObject portal = Get<GameObject>(game.GameOver, "Portal");
        Assert.True(portal.activeSelf);
        Assert.True(game.GameOver.endGame);
        Assert.False(game.Demon.allowControl);
        CanvasGroup fader = game.GameOver.FaderScreenScript.GetComponent<CanvasGroup>();
        Assert.True(RunUntil(() => fader.alpha > 0.2f, 3));
        Assert.True(RunUntil(() => over, 1));

        // Back in the station: a new track, the cart stopped at its start, systems reset.
        TrackManagement track = game.Track;
        Assert.Equal("Station(Clone)", track.LiveBlocks[0].name);
        Assert.Equal(Vector3.zero, track.LiveBlocks[0].position);
        Assert.Equal(0, track.TotalTraveled);
        Assert.False(game.Cart.enabled);
        Assert.Equal(5f, game.Cart.Speed);
        Assert.False(portal.activeSelf);
        Assert.Equal(0, game.Difficulty.DifficultyTicks);
        Assert.Equal(3, game.Shields.Shield);
        Assert.False(DemonControl.UsingPowerUp);
        Assert.True(game.MainMenu.activeSelf);
        EngineHost.Step();
        Assert.Equal("Menu Music", SoundManager.Instance.GetComponent<AudioSource>().clip.name);
        Assert.True(RunUntil(() => fader.alpha == 0, 1));
        EngineHost.StepSeconds(3);
        Assert.Equal(0, track.TotalTraveled);

        // Play again: the intro runs, the cart leaves the station, and crashes count again.
        Click(game.PlayButton);
        Assert.True(RunUntil(() => track.TotalTraveled > 10, 6));
        Assert.True(RunUntil(() => crashes == 4, 25));
        Assert.Equal(2, game.Shields.Shield);
    }

    [Fact]
    public void TwoQuickCrashesGiveTheCartItsSpeedBackOnceThePlayerIsOnIt()
    {
        // The player's crash visuals: thrown off the cart, slowed, then back on it.
        PlayerCrashed body = null;
        Scene(setup: g =>
        {
            GameObject go = Obj("CrashBody", g.Demon.transform);
            go.AddComponent<Animator>();
            body = go.AddComponent<PlayerCrashed>();
            Set(body, "crashParticle", Obj("Sparks", go.transform).AddComponent<ParticleSystem>());
        });
        Assert.True(RunUntil(() => game.Cart.enabled, 5));
        int crashes = 0;
        game.Demon.Crashed += () => crashes++;
        DodgeObject wall = null;
        EngineHost.Build(() => wall = Obj("Wall").AddComponent<DodgeObject>());
        game.Demon.AvoidObject(wall);
        EngineHost.StepSeconds(0.3f);
        Assert.Equal(4.8f, game.Cart.Speed);
        game.Demon.AvoidObject(wall);
        // Back on the cart (before the difficulty loop resends its speed, 5 s after the crash),
        // the cart has the speed it had before the first crash.
        Assert.True(RunUntil(() => body.transform.parent == game.Demon.transform && body.transform.localPosition == Vector3.zero, 5));
        Assert.Equal(5f, game.Cart.Speed);
        Assert.Equal(2, crashes);
    }

    [Fact]
    public void SpeedRisesEachIntervalAndHoldsAfterACrash()
    {
        Scene(setup: g => g.Difficulty.SpeedIncreaseInterval = 1);
        GameDifficulty difficulty = game.Difficulty;
        Assert.True(RunUntil(() => difficulty.DifficultyTicks == 2, 8));
        // Waits of 1 then 2.5 seconds: 0.1 faster each time.
        Assert.Equal(4f, difficulty.SpeedIncreaseInterval);
        Assert.Equal(5.2f, game.Cart.Speed, 3);

        int crashes = 0;
        game.Demon.Crashed += () => crashes++;
        Assert.True(RunUntil(() => crashes == 1, 10));
        int ticks = difficulty.DifficultyTicks;
        difficulty.SpeedIncreaseInterval = 0.5f;
        EngineHost.StepSeconds(4.9f);
        Assert.Equal(ticks, difficulty.DifficultyTicks);
        // Five seconds after the crash the loop runs again.
        Assert.True(RunUntil(() => difficulty.DifficultyTicks > ticks, 0.7f));
        Assert.Equal(5f + 0.1f * difficulty.DifficultyTicks, game.Cart.Speed, 3);

        // However many ticks, the rise stops at MaxSpeed over the start speed.
        difficulty.DifficultyTicks = 1000;
        Assert.True(RunUntil(() => difficulty.DifficultyTicks > 1000, difficulty.SpeedIncreaseInterval + 0.2f));
        Assert.Equal(5f + difficulty.MaxSpeed, game.Cart.Speed, 3);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeavingTheStationAfterTheTutorialBoostsForTheBoughtDistance(bool tutorialDone)
    {
        // A shop button sets the boost up before the run.
        Scene(tutorialDone, beforePlay: () => PowerUpManager.Instance.SetupBoost(40, 20));
        int crashes = 0;
        game.Demon.Crashed += () => crashes++;
        bool exited = false;
        game.State.Event_ExitStation += () => exited = true;
        Assert.True(RunUntil(() => exited, 8));
        EngineHost.Step();
        if (!tutorialDone)
        {
            Assert.Equal(5f, game.Cart.Speed);
            return;
        }
        Assert.Equal(20f, game.Cart.Speed);
        Assert.True(DemonControl.UsingPowerUp);
        float start = GameStatistics.currentDistance;
        // The first obstacle (a crash in the centre lane) is passed unharmed while boosting.
        Assert.True(RunUntil(() => game.Cart.Speed != 20, 3));
        Assert.Equal(40f, GameStatistics.currentDistance - start, 0);
        Assert.Equal(4.8f, game.Cart.Speed);
        Assert.False(DemonControl.UsingPowerUp);
        Assert.Equal(0, crashes);
        Assert.Equal(3, game.Shields.Shield);
    }

    [Fact]
    public void AnOverrideBoostRunsItsWholeDistanceEachTimeItIsEnabled()
    {
        // A boost object the scene turns on: each enable boosts to 20 for 90 units.
        PowerUpOverride boost = null;
        Scene(setup: g => { boost = Obj("PowerUpOverride").AddComponent<PowerUpOverride>(); boost.enabled = false; });
        bool exited = false;
        game.State.Event_ExitStation += () => exited = true;
        Assert.True(RunUntil(() => exited, 8));
        for (int i = 0; i < 2; i++)
        {
            float start = GameStatistics.currentDistance;
            boost.enabled = true;
            Assert.Equal(20f, game.Cart.Speed);
            Assert.True(RunUntil(() => !DemonControl.UsingPowerUp, 6));
            Assert.InRange(GameStatistics.currentDistance - start, 90f, 95f);
            Assert.Equal(5f, game.Cart.Speed);
            boost.enabled = false;
        }
    }
}
