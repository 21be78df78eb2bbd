/*
 * Tests of the dodge game that build a scene through the GameSceneTest and SceneBits helpers, run
 * frames and swipes, then read the outcome from `game`. They check the hint panel's arrow against
 * the first obstacle, how touch movements become swipes, the dodge grid's verdicts and paths, and
 * lane and jump limits. Each test starts from Scene(...), which may take a setup callback or play:
 * false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneBits;

public class DodgeTests : GameSceneTest
{
    // A hint panel by the track, as the blocks' art would hold one.
    static HintScreen Panel()
    {
        GameObject board = Obj("HintBoard");
        Obj("Track", board.transform).AddComponent<TrackSection>();
        HintScreen screen = Obj("Screen", board.transform).AddComponent<HintScreen>();
        // Both arrows are made prefabs, so the test later looks for an instance named
        // "Arrow(Clone)" under the screen.
        screen.ArrowTransform = EngineHost.MakePrefab(Obj("Arrow")).transform;
        screen.ArrowTransformDouble = EngineHost.MakePrefab(Obj("DoubleArrow")).transform;
        return screen;
    }

    [Fact]
    public void ASwipeTakesTheDemonPastTheObstacleTheHintShowedTheWayAround()
    {
        HintScreen panel = null;
        // The setup callback keeps the panel so the test can find the arrow spawned beneath it.
        Scene(setup: g => panel = Panel());
        var events = new List<string>();
        // Distances are rounded, so "avoid at 39" means the avoid fired between 38.5 and 39.5
        // units traveled.
        game.Demon.Avoided += () => events.Add("avoid at " + Mathf.RoundToInt(game.Track.TotalTraveled));
        game.Demon.Crashed += () => events.Add("crash");
        Assert.True(RunUntil(() => game.Demon.allowControl, 8));

        // The first obstacle, 40 units in, is open at both sides; the hint detector meets it 5 units early.
        Assert.True(RunUntil(() => panel.transform.childCount > 0, 6));
        // Precision 0 only asks that the distance rounds to 35.
        Assert.Equal(35f, game.Track.TotalTraveled, 0);
        Transform arrow = panel.transform.Cast<Transform>().Single();
        Assert.Equal("Arrow(Clone)", arrow.name);
        // Either side is accepted because the obstacle is open on both sides.
        Assert.Contains(Mathf.RoundToInt(arrow.localEulerAngles.z), new[] { 90, 270 });

        Left();
        Assert.Equal(-1, game.Demon.horizontalPos);
        Assert.True(RunUntil(() => events.Count > 0, 3));
        Assert.Equal(new[] { "avoid at 39" }, events);
        Assert.Equal(3, game.Shields.Shield);
    }

    [Theory]
    [InlineData(-240, 0, 4, "left")]
    [InlineData(240, 0, 4, "right")]
    [InlineData(0, 190, 4, "up")]
    [InlineData(0, -190, 4, "down")]
    [InlineData(100, 100, 4, "")]     // no axis leads: no swipe
    [InlineData(-30, 0, 60, "tap")]   // under 5% of the screen width a second
    public void TouchesBecomeSwipesByTheirLeadingAxis(float dx, float dy, int frames, string expected)
    {
        // The scene is not played and swipe detection is enabled by hand, so only the touches fed
        // here raise events.
        Scene(play: false);
        SwipeDetection swipes = game.Swipes;
        swipes.enabled = true;
        // Every event appends to seen, so a double firing would show as something like "leftup",
        // and "" means none fired.
        string seen = "";
        swipes.SwipeLeft += () => seen += "left";
        swipes.SwipeRight += () => seen += "right";
        swipes.SwipeUp += () => seen += "up";
        swipes.SwipeDown += () => seen += "down";
        swipes.Touched += () => seen += "tap";
        Swipe(dx, dy, frames);
        Assert.Equal(expected, seen);
    }

    [Theory]
    [InlineData(new[] { 0, 1, 2 }, 0, 1, true, "")]           // top row open, demon up: through
    [InlineData(new[] { 0, 1, 2 }, 0, 0, false, "0,1")]
    [InlineData(new[] { 2, 5, 8 }, -1, 0, false, "2,0")]      // two steps right make one double move
    [InlineData(new[] { 6, 7, 8 }, 1, -1, true, "")]
    [InlineData(new int[0], 1, 0, false, "-1,0")]             // nothing open: back to the centre
    public void TheGridDecidesDodgeOrCrashAndThePathToASafeCell(int[] open, int x, int y, bool dodged, string path)
    {
        Scene(play: false);
        DodgeObject dodge = null;
        EngineHost.Build(() => dodge = Obj("Obstacle").AddComponent<DodgeObject>());
        // In these cases, cells 0-2 are the row reached with y = 1, 6-8 the row with y = -1, and
        // 2, 5, 8 the x = 1 column.
        foreach (int cell in open)
        {
            dodge.AvoidGrid[cell] = true;
        }
        string result = "";
        game.Demon.Avoided += () => result = "avoid";
        game.Demon.Crashed += () => result = "crash";
        game.Demon.horizontalPos = x;
        game.Demon.verticalPos = y;

        // Each move prints as "x,y" and moves are joined by spaces; from (1,0) with nothing open,
        // the path is one step left, "-1,0".
        Assert.Equal(path, string.Join(" ", dodge.GroupMoves(dodge.ShortistPathFrom(new Vector2(x, y))).Select(m => m.x + "," + m.y)));
        game.Demon.AvoidObject(dodge);
        // result keeps whichever of Avoided or Crashed fired last.
        Assert.Equal(dodged ? "avoid" : "crash", result);
        // A crash puts the demon back in the centre lane.
        Assert.Equal(dodged ? x : 0, game.Demon.horizontalPos);
    }

    [Fact]
    public void LanesStopAtTheEdgesAndAJumpHoldsSwipesUntilItLands()
    {
        Scene();
        DemonControl demon = game.Demon;
        Assert.True(RunUntil(() => demon.allowControl, 8));
        Left();
        // The second Left changes nothing, because -1 is the outer lane.
        Left();
        Assert.Equal(-1, demon.horizontalPos);
        Right();
        Assert.Equal(0, demon.horizontalPos);

        Up();
        Assert.Equal(1, demon.verticalPos);
        Assert.True(demon.transform.localPosition.y > 0);
        // A quick swipe down while still up starts no new move; it cancels the jump into a quicker fall.
        Swipe(0, -190, 1);
        Assert.Equal(1, demon.verticalPos);
        // During the shortened fall the jump speed is 1.6, and it is back at 5.5 once the demon
        // has landed.
        Assert.Equal(1.6f, demon.jumpSpeed);
        Assert.False(demon.allowControl);
        Assert.True(RunUntil(() => demon.allowControl, 2));
        Assert.Equal(0, demon.verticalPos);
        Assert.Equal(0f, demon.transform.localPosition.y);
        Assert.Equal(5.5f, demon.jumpSpeed);
        // This Right comes after landing, so it counts and moves the demon from lane 0 to lane 1.
        Right();
        Assert.Equal(1, demon.horizontalPos);
    }
}
