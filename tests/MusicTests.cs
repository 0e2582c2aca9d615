/*
 * Checks the music director's crossfade, its loop point, its fade-out and its low-pass filter
 * while the time scale is zero, and then the pitch tester's stepping. The director is driven
 * through static calls, so Director builds the scene object those calls act on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MusicTests : TestGame
{
    /// <summary>The music player of a scene.</summary>
    public static MusicDirector Director()
    {
        var music = new GameObject("Music");
        // Kept inactive until the AudioSource and filter exist, so both are present when the
        // director wakes.
        music.SetActive(false);
        music.AddComponent<AudioSource>();
        music.AddComponent<AudioLowPassFilter>();
        var director = music.AddComponent<MusicDirector>();
        music.SetActive(true);
        return director;
    }

    [Fact]
    public void SwitchingMusicCrossFadesAndLoopsFromItsPoint()
    {
        var director = Director();
        var source = director.GetComponent<AudioSource>();
        MusicDirector.SwitchMusic(new AudioClip { name = "Castle" }, 20f);
        Engine.Run(.5f);
        source.time = 30f;
        Engine.Frame();

        // Switching reports the new clip's name at once while the old clip keeps playing and
        // fades. At 0.15s Castle is still heard at a partial volume, and by 0.4s Cave plays looped
        // at full volume.
        MusicDirector.SwitchMusic(new AudioClip { name = "Cave" }, 10f);
        Assert.Equal("Cave", MusicDirector.CurrentClipName);
        Engine.Run(.15f);
        Assert.Equal("Castle", director.CurrentClip.name);
        Assert.InRange(source.volume, .1f, .6f);
        Engine.Run(.25f);
        Assert.Equal(("Cave", 1f, true), (director.CurrentClip.name, source.volume, source.isPlaying && source.loop));
        // Playback moving from 12s back to 1s stands for a wrap, and the director must then move
        // the time to the 10s point given when switching.
        source.time = 12f;
        Engine.Frame();
        source.time = 1f;
        Engine.Frame();
        Assert.Equal(10f, source.time);

        // A one-second stop must clear the clip name and mute the source by 1.1s.
        MusicDirector.StopMusic(1f);
        Engine.Run(1.1f);
        Assert.Equal(("", 0f), (MusicDirector.CurrentClipName, source.volume));
    }

    [Fact]
    public void TheLowPassFilterTurnsOnAndOffEvenWhilePaused()
    {
        var filter = Director().GetComponent<AudioLowPassFilter>();
        // A zero time scale pauses the game, yet the cutoff must still reach each value within
        // 0.4s.
        Time.timeScale = 0f;
        MusicDirector.LowPassFilter();
        Engine.Run(.4f);
        Assert.Equal(600f, filter.cutoffFrequency);
        MusicDirector.LowPassFilter(false);
        Engine.Run(.4f);
        // Restored before the assert, so a failing check does not leave later code paused.
        Time.timeScale = 1f;
        Assert.Equal(22000f, filter.cutoffFrequency);
    }

    [Fact]
    public void ThePitchTesterPlaysTheMajorScaleAndWraps()
    {
        var tester = new GameObject("PitchTester");
        var source = tester.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = "note" };
        var pitches = tester.AddComponent<PitchTester>();
        var heard = new List<float>();
        for (int i = 0; i < 9; i++)
        {
            pitches.PlayPitch();
            // Rounded to three places so float error cannot break the exact comparison. The eighth
            // step reaches 2 and the ninth wraps back to 1.
            heard.Add((float)System.Math.Round(source.pitch, 3));
        }
        Assert.Equal(new[] { 1f, 1.122f, 1.26f, 1.335f, 1.498f, 1.682f, 1.888f, 2f, 1f }, heard);
        pitches.ResetPitch();
        Assert.Equal(1f, source.pitch);
    }
}
