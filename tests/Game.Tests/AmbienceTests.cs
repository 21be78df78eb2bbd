/*
 * Checks the world ambience and the portal sounds. Entering each world must swap the skybox, set
 * the ambient sky and fog colours and the vignette, and announce the world's name through
 * Event_Enviroment. A portal trigger must play its enter or exit clip as the player moves in or
 * out, must stay silent while music is muted, and must resume when music is unmuted.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneBits;

public class AmbienceTests : GameSceneTest
{
    /// <summary>
    /// Gives each world distinct colours, so a wrong world shows up as a mismatch. World i gets sky
    /// (50+i, 0, 0) and fog (0, 100+i, 0), so fire is (51, 0, 0) and (0, 101, 0).
    /// </summary>
    GameSceneRefs Game(out AmbientManager ambient)
    {
        GameSceneRefs s = Scene(play: false);
        ambient = AmbientManager.Instance;
        string[] worlds = { "ice", "fire", "space" };
        for (int i = 0; i < worlds.Length; i++)
        {
            Set(ambient, worlds[i] + "SkyColor", new Color32((byte)(50 + i), 0, 0, 255));
            Set(ambient, worlds[i] + "FogColor", new Color32(0, (byte)(100 + i), 0, 255));
        }
        return s;
    }

    [Fact]
    public void WorldChangeSetsTheWorldsSkyLightAndFog()
    {
        AmbientManager ambient;
        GameSceneRefs s = Game(out ambient);
        Material vignette = Get<Material>(ambient, "VignetteMat");
        List<string> told = new List<string>();
        s.State.Event_Enviroment += told.Add;

        foreach (TrackBlock.WorldType world in new[] { TrackBlock.WorldType.Ice, TrackBlock.WorldType.Fire, TrackBlock.WorldType.Space })
        {
            // The colour fields use lower-case world names, while the skybox field below uses the
            // enum name as it is, such as skyBox_IceMat.
            string name = world.ToString().ToLowerInvariant();
            s.Track.NextWorld = world;
            s.Track.EnterNewWorld();
            Assert.Same(Get<Material>(SkyboxManager.Instance, "skyBox_" + world + "Mat"), RenderSettings.skybox);
            Assert.Equal((Color)Get<Color32>(ambient, name + "SkyColor"), RenderSettings.ambientSkyColor);
            Assert.Equal((Color)Get<Color32>(ambient, name + "FogColor"), RenderSettings.fogColor);
            // The vignette material follows the fog colour.
            Assert.Equal(RenderSettings.fogColor, vignette.color);
        }
        // The event carries the enum names, in the order the worlds were entered.
        Assert.Equal(new[] { "Ice", "Fire", "Space" }, told);
    }

    [Fact]
    public void PortalSoundPlaysOnThePlayersEntryAndExitUnlessMuted()
    {
        AudioSource source = null;
        AudioClip enter = Sound("PortalEnter"), exit = Sound("PortalExit");
        GameObject player = null;
        EngineHost.Build(() =>
        {
            Obj("GameState").AddComponent<GameState>();
            GameObject sound = Obj("Music");
            sound.AddComponent<AudioSource>();
            SoundManager music = sound.AddComponent<SoundManager>();
            music.audioListener = sound.AddComponent<AudioListener>();
            music.m_PlayerAudioSource = Obj("Wings").AddComponent<AudioSource>();
            // The portal sits at z 10, and the player starts at the origin, outside its 4 x 4 x 1
            // box.
            GameObject portal = Obj("Portal", null, new Vector3(0, 0, 10));
            Box(portal, new Vector3(4, 4, 1), true);
            source = portal.AddComponent<AudioSource>();
            SoundTriggerOnEnter trigger = portal.AddComponent<SoundTriggerOnEnter>();
            Set(trigger, "m_PortalEnter", enter);
            Set(trigger, "m_PortalExit", exit);
            player = Obj("Demon");
            player.tag = "Player";
            Box(player, Vector3.one, false);
            player.AddComponent<Rigidbody>().isKinematic = true;
        });
        EngineHost.Step();

        // Moving into the box and stepping two frames must trigger the enter clip.
        player.transform.position = new Vector3(0, 0, 10);
        EngineHost.Step(2);
        Assert.Same(enter, source.clip);
        Assert.True(source.isPlaying);
        player.transform.position = Vector3.zero;
        EngineHost.Step(2);
        Assert.Same(exit, source.clip);

        // Muting stops the clip that is playing. An entry while muted neither swaps the clip nor
        // plays it, so the exit clip stays.
        MusicMute.UpdatedMusicState(true);     // the pause menu's music button
        Assert.False(source.isPlaying);
        player.transform.position = new Vector3(0, 0, 10);
        EngineHost.Step(2);
        Assert.Same(exit, source.clip);
        Assert.False(source.isPlaying);

        MusicMute.UpdatedMusicState(false);
        // Unmuting resumes the clip at once, before any new trigger.
        Assert.True(source.isPlaying);
        // Leaving first makes the next move in a fresh entry, which must select the enter clip
        // again.
        player.transform.position = Vector3.zero;
        EngineHost.Step(2);
        player.transform.position = new Vector3(0, 0, 10);
        EngineHost.Step(2);
        Assert.Same(enter, source.clip);
    }
}
