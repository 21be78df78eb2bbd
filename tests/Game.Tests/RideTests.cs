using UnityEngine;
using Xunit;

public class RideTests : GameSceneTest
{
    [Fact]
    public void CartAdvancesEachFixedStepAndTheRunIsSavedAtGameOver()
    {
        Scene(setup: g => g.Shields.Shield = 1);
        // The cart waits in the station while the intro plays.
        EngineHost.StepSeconds(2);
        Assert.Equal(0, GameStatistics.currentDistance);
        Assert.True(RunUntil(() => game.Cart.enabled, 2));

        float distance = GameStatistics.currentDistance, travelled = game.Track.TotalTraveled;
        EngineHost.Step(60);
        // One second is 50 physics steps of 5 units a second.
        Assert.Equal(5f, GameStatistics.currentDistance - distance, 2);
        Assert.Equal(5f, game.Track.TotalTraveled - travelled, 2);
        Assert.Equal(0f, Vector3.Distance(game.Track.CartPosition(), game.Cart.transform.position), 3);

        float runDistance = -1;
        game.State.Event_GameOver += () => runDistance = game.Track.TotalTraveled;
        Assert.True(RunUntil(() => runDistance > 0, 20));
        // The first crash took the only shield; the portal ride home still counts.
        Assert.Equal(1, GameStatistics.totalCrashed);
        Assert.Equal(runDistance, PlayerPrefs.GetFloat("bestDistance", 0), 0);
        Assert.Equal(runDistance, PlayerPrefs.GetFloat("currentScore", 0), 0);
        Assert.Equal(runDistance, PlayerPrefs.GetFloat("totalDistance", 0), 0);
        Assert.Equal(1, PlayerPrefs.GetInt("totalPlays"));
        Assert.Equal(1, PlayerPrefs.GetInt("totalCrashes"));
        Assert.True(GameStatistics.personalBest);
        Assert.Equal(0, GameStatistics.currentDistance);
    }

    [Theory]
    [InlineData(true, 80f, 100f, false)]   // saved best kept
    [InlineData(true, 100f, 100f, false)]  // equalling the best is no new best
    [InlineData(false, 80f, 80f, true)]    // one key missing: all saved stats start again from zero
    public void SavedStatsLoadOnlyWhenAllAreThere(bool allKeys, float run, float best, bool personalBest)
    {
        PlayerPrefs.SetFloat("bestDistance", 100);
        PlayerPrefs.SetFloat("totalDistance", 500);
        PlayerPrefs.SetInt("totalPlays", 4);
        PlayerPrefs.SetInt("totalCrashes", 9);
        if (allKeys)
        {
            PlayerPrefs.SetInt("totalAvoids", 7);
        }
        Scene(play: false);
        GameStatistics.currentDistance = run;
        game.State.TriggerGameOver();

        Assert.Equal(best, PlayerPrefs.GetFloat("bestDistance", 0));
        Assert.Equal(personalBest, GameStatistics.personalBest);
        Assert.Equal(allKeys ? 5 : 1, PlayerPrefs.GetInt("totalPlays"));
        Assert.Equal(allKeys ? 9 : 0, PlayerPrefs.GetInt("totalCrashes"));
    }
}
