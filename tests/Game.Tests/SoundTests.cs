/*
 * Tests of the sound layer in a game scene. The theory checks that pressing play swaps the menu
 * track for gameplay music unless music is muted, and that pausing and the mute toggle control the
 * wing sound and the audio listener. The fact checks that named effects play through the global
 * sound sources until effects are muted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameSceneTest
{
    [Theory]
    [InlineData(false, "Gameplay Music")]
    [InlineData(true, "Menu Music")]   // muted music keeps its track
    public void PlaySwitchesFromMenuToGameplayMusic(bool muted, string playing)
    {
        // With play false the game waits at the menu, so the menu clip is the one playing before
        // the click.
        Scene(play: false);
        AudioSource music = SoundManager.Instance.GetComponent<AudioSource>();
        AudioSource wings = SoundManager.Instance.m_PlayerAudioSource;
        Assert.Equal("Menu Music", music.clip.name);
        Assert.True(music.isPlaying);
        // The listener's enabled flag is asserted to be the inverse of the music mute flag set
        // here.
        MusicMute.UpdatedMusicState(muted);
        Assert.Equal(!muted, SoundManager.Instance.audioListener.enabled);

        Click(game.PlayButton);
        // One step lets the click take effect before the clip name is read.
        EngineHost.Step();
        Assert.Equal(playing, music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(!muted, wings.isPlaying);

        // A pause silences the demon's wings; playing on starts them again.
        game.State.TriggerPausedEvent(true);
        Assert.False(wings.isPlaying);
        game.State.TriggerPausedEvent(false);
        Assert.True(wings.isPlaying);

        // The mute toggle flips the state, and the listener and the wings follow the new state.
        SoundManager.Instance.ToggleMute();
        Assert.Equal(!muted, SoundManager.Instance.IsMuted());
        Assert.Equal(muted, SoundManager.Instance.audioListener.enabled);
        Assert.Equal(muted, wings.enabled);
    }

    /// <summary>
    /// Joins the clip names of every playing global source in source order, so "Swipe,Crash" means
    /// two sources are sounding.
    /// </summary>
    static string Playing()
    {
        return string.Join(",", GlobalSounds.inst.sources.Where(s => s.isPlaying).Select(s => s.clip.name));
    }

    [Fact]
    public void EffectsPlayByNameUnlessMuted()
    {
        Scene();
        Assert.True(RunUntil(() => game.Demon.allowControl, 8));
        Left();
        Assert.Equal("", Playing());
        EngineHost.StepSeconds(0.2f);
        Assert.Equal("Swipe", Playing());
        // An unknown name plays nothing: only Swipe and Crash are listed after the step.
        GlobalSounds.inst.PlaySound("NoSuchSound", 0);
        GlobalSounds.inst.PlaySound("Crash", 0);
        EngineHost.Step();
        Assert.Equal("Swipe,Crash", Playing());

        // Muting cuts off what plays, and nothing plays after.
        SoundMute.UpdatedMuteState(true);
        Assert.Equal("", Playing());
        Right();
        EngineHost.StepSeconds(0.3f);
        Assert.Equal("", Playing());
        // After Left then Right the demon is back at 0, so the swipe still moved it although no
        // sound played.
        Assert.Equal(0, game.Demon.horizontalPos);
    }
}
