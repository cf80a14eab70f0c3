/*
 * Checks the SoundManager singleton: music that follows the scene, a delayed stop of gameplay
 * music, the musicOn and soundOn switches, and muting of effect and music sources.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void MusicFollowsTheScene()
    {
        Play.Start();
        Play.ToHospitalSelect();
        var sound = SoundManager.Instance;
        Assert.True(sound.menuMusic.isPlaying);
        Engine.Tap("Hospital1Button");
        // Output is cleared after the tap, so the check below covers only the load into the level.
        Play.Printed();
        Engine.Wait(2.1f);
        Assert.DoesNotContain("menuMusic plays", Play.Printed());
        Engine.Tap("PlayPatientButton");
        Assert.False(sound.menuMusic.isPlaying);
        Assert.True(sound.gameplayMusic.isPlaying);

        sound.Stop_GameplayMusic();
        Engine.Wait(1f);
        // Stopping is not immediate. Music is still playing after 1 second, has stopped by 3.5
        // seconds, and its volume ends back at 1.
        Assert.True(sound.gameplayMusic.isPlaying);
        Engine.Wait(2.5f);
        Assert.False(sound.gameplayMusic.isPlaying);
        Assert.Equal(1f, sound.gameplayMusic.volume);

        // With musicOn at 0, neither play call starts music.
        SoundManager.musicOn = 0;
        sound.Play_MenuMusic();
        sound.Play_GameplayMusic();
        Assert.False(sound.menuMusic.isPlaying || sound.gameplayMusic.isPlaying);
    }

    [Fact]
    public void SwitchesMuteEverySourceUnderTheHolder()
    {
        Play.Start();
        Engine.Wait(0.1f);
        var sound = SoundManager.Instance;
        sound.TurnOffSound();
        sound.TurnOffMusic();
        Assert.True(sound.buttonClick.mute && sound.bell.mute && sound.menuMusic.mute && sound.gameplayMusic.mute);
        // Turning music back on leaves effect sources such as highFive muted until TurnOnSound.
        sound.TurnOnMusic();
        Assert.False(sound.menuMusic.mute || sound.gameplayMusic.mute);
        Assert.True(sound.highFive.mute);
        sound.TurnOnSound();
        Assert.False(sound.highFive.mute);

        sound.Play_ButtonClick();
        Assert.True(sound.buttonClick.isPlaying);
        sound.buttonClick.Stop();
        SoundManager.soundOn = 0;
        // Play_ButtonClick plays nothing while soundOn is 0 or when the source has no clip.
        sound.Play_ButtonClick();
        Assert.False(sound.buttonClick.isPlaying);
        SoundManager.soundOn = 1;
        sound.buttonClick.clip = null;
        sound.Play_ButtonClick();
        Assert.False(sound.buttonClick.isPlaying);
    }

    [Fact]
    public void EffectSoundsPlayAndStop()
    {
        Play.Start();
        // The manager can already be found right after Play.Start, before any wait.
        var sound = Play.Find<SoundManager>("SoundManager");
        sound.PlaySpraySound();
        Assert.True(sound.spray.isPlaying);
        sound.StopSpraySound();
        Assert.False(sound.spray.isPlaying);
    }
}
