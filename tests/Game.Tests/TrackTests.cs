/*
 * Tests of the track builder in a full game scene. Blocks are taken from per-world pools with the
 * station first, at least 300 units stay laid ahead of the moving cart, portals switch the world
 * and skybox, a Space-only game stays in Space, and reversible blocks alternate direction and
 * mirror their dodge grids. Blocks gathers every TrackBlock of the six section lists so a live
 * block can be traced back to its pool.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests : GameSceneTest
{
    /// <summary>
    /// Concatenates the six section lists in a fixed order; callers take the first TrackBlock whose
    /// instances contain a live block.
    /// </summary>
    static IEnumerable<TrackBlock> Blocks(TrackManagement t)
    {
        return t.IntroTrackSections.Concat(t.TutorialTrackSections).Concat(t.PortalTrackSections)
            .Concat(t.SpaceTrackSections).Concat(t.IceTrackSections).Concat(t.FireTrackSections);
    }

    // A part of a pooled (inactive) block instance.
    static T Part<T>(Transform block) where T : Component
    {
        // Searches only the direct children of block and returns the first component of type T;
        // First throws if no child has one.
        return block.Cast<Transform>().Select(c => c.GetComponent<T>()).First(c => c != null);
    }

    [Fact]
    public void TrackIsLaidFromPooledBlocksAheadOfTheCartAndPortalsChangeTheWorld()
    {
        // The shield is filled in setup, before the scene starts running.
        Scene(setup: g => g.Shields.Shield = 100);
        TrackManagement track = game.Track;
        Transform station = track.LiveBlocks[0];
        Assert.Equal("Station(Clone)", station.name);
        Assert.Equal(Vector3.zero, station.position);
        // At least 500 units are laid before the cart moves.
        Assert.True(track.CurrentTrackTotalLength >= 500);
        Assert.All(track.LiveBlocks, b => Assert.Contains(Blocks(track), tb => tb.BlockInstances.Contains(b)));

        // Speed 30 over the 1260 steps below is checked afterwards to have carried the cart more
        // than 250 units.
        game.Cart.Speed = 30;
        var worlds = new List<string>();
        game.State.Event_Enviroment += w => worlds.Add(w + ", sky " + RenderSettings.skybox.name);
        for (int i = 0; i < 1260; i++)
        {
            EngineHost.Step();
            // 300 units stay laid ahead, and each block starts where the one before ends.
            Assert.True(track.CurrentTrackTotalLength - track.CurrentTrackDistance >= 299);
            for (int s = 1; s < track.LiveTrackSections.Count; s++)
            {
                // The 0.01 tolerance allows for float error at each join.
                Assert.True(Vector3.Distance(track.LiveTrackSections[s - 1].GetEndPosition(), track.LiveTrackSections[s].GetStartPosition()) < 0.01f);
            }
            // The cart sits on the track, facing the way it goes.
            Transform cart = game.Cart.transform;
            Assert.True(Vector3.Distance(track.CartPosition(), cart.position) < 0.001f);
            // The facing check runs only while the cart component is enabled.
            if (game.Cart.enabled)
            {
                // Facing is compared with the direction from CartPosition() to CartPosition(1); a
                // gap under 0.035 between unit vectors is about two degrees.
                Assert.True(Vector3.Distance(cart.forward, (track.CartPosition(1) - track.CartPosition()).normalized) < 0.035f);
            }
        }
        // Behind the cart the station went back to its pool.
        Assert.DoesNotContain(station, track.LiveBlocks);
        Assert.False(station.gameObject.activeSelf);
        Assert.True(track.TotalTraveled > 250);
        // The portal block's gate changed the world and sky to those of the blocks that follow it.
        Assert.Equal(new[] { game.WorldAtCart() + ", sky Sky " + game.WorldAtCart() }, worlds);
        // The world at the cart is no longer Space, so the portal did change it.
        Assert.NotEqual("Space", game.WorldAtCart());
    }

    [Fact]
    public void WithNoOtherWorldToChangeToTheRunStaysInSpace()
    {
        // A game with only the Space world: each world change finds no other and keeps Space.
        Scene(setup: g =>
        {
            g.Shields.Shield = 100;
            // Emptying the Fire and Ice lists leaves Space as the only world with blocks.
            g.Track.FireTrackSections = new TrackBlock[0];
            g.Track.IceTrackSections = new TrackBlock[0];
        });
        TrackManagement track = game.Track;
        game.Cart.Speed = 30;
        // 25 seconds at speed 30 is 750 units, well over the 500 asserted.
        EngineHost.StepSeconds(25);
        Assert.True(track.TotalTraveled > 500);
        Assert.All(track.LiveBlocks, b => Assert.Contains(track.SpaceTrackSections, tb => tb.BlockInstances.Contains(b)));
        Assert.Equal("Space", game.WorldAtCart());
    }

    [Theory]
    [InlineData(true, "Space")]
    [InlineData(false, "Tutorial")]
    public void StationComesFirstThenTheTutorialForAFirstTimePlayer(bool tutorialDone, string second)
    {
        // The first argument is the tutorial flag, which decides whether the second block is
        // Tutorial or Space.
        Scene(tutorialDone, play: false);
        // Maps each live block back to the TrackBlock whose pool holds it.
        TrackBlock[] placed = game.Track.LiveBlocks.Select(b => Blocks(game.Track).First(tb => tb.BlockInstances.Contains(b))).ToArray();
        Assert.Equal(TrackBlock.WorldType.Start, placed[0].world);
        Assert.Equal(second, placed[1].world.ToString());
        // From the third block on, neither Start nor Tutorial may appear.
        Assert.DoesNotContain(placed.Skip(2), tb => tb.world == TrackBlock.WorldType.Tutorial || tb.world == TrackBlock.WorldType.Start);
    }

    [Fact]
    public void WithTwoIntroSectionsAStationStillComesFirst()
    {
        // A second station variant among the intro sections.
        Scene(play: false, setup: g => g.Track.IntroTrackSections = new[] { g.Track.IntroTrackSections[0],
            new TrackBlock { Name = "Station B", world = TrackBlock.WorldType.Start, BlockPrefab = g.Track.IntroTrackSections[0].BlockPrefab } });
        TrackManagement track = game.Track;
        // Whichever station is picked, the first live block comes from an intro section, and the
        // track still reaches 500 units.
        Assert.Contains(track.IntroTrackSections, tb => tb.BlockInstances.Contains(track.LiveBlocks[0]));
        Assert.True(track.CurrentTrackTotalLength >= 500);
    }

    [Fact]
    public void ReversibleBlocksAlternateDirectionAndMirrorTheirDodgeGrids()
    {
        Scene(play: false, setup: g => g.Track.SpaceTrackSections[1].Reversable = true);
        TrackBlock curve = game.Track.SpaceTrackSections[1];
        // The block's six pooled instances have Reverse flags alternating false, true, false and
        // so on.
        bool[] reversed = curve.BlockInstances.Select(b => Part<TrackSection>(b).Reverse).ToArray();
        Assert.Equal(new[] { false, true, false, true, false, true }, reversed);
        // The curve turns right, open on the right; run backwards it turns left, open on the left.
        DodgeObject forward = Part<DodgeObject>(curve.BlockInstances[0]);
        DodgeObject backward = Part<DodgeObject>(curve.BlockInstances[1]);
        Assert.True(forward.AvoidGrid[2] && !forward.AvoidGrid[0]);
        Assert.True(backward.AvoidGrid[0] && !backward.AvoidGrid[2]);
        TrackSection back = Part<TrackSection>(curve.BlockInstances[1]);
        // The length is 50 either way, and run backwards the block ends at its own origin.
        Assert.Equal(50f, back.GetLength(), 1);
        Assert.True(Vector3.Distance(back.GetEndPosition(), curve.BlockInstances[1].position) < 0.001f);
    }
}
