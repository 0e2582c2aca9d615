using UnityEngine;
using Xunit;

public class MusicTests : TestGame
{
    /// <summary>The music player of a scene.</summary>
    public static MusicDirector Director()
    {
        var music = new GameObject("Music");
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

        MusicDirector.SwitchMusic(new AudioClip { name = "Cave" }, 10f);
        Assert.Equal("Cave", MusicDirector.CurrentClipName);
        Engine.Run(.15f);
        Assert.Equal("Castle", director.CurrentClip.name);
        Assert.InRange(source.volume, .1f, .6f);
        Engine.Run(.25f);
        Assert.Equal(("Cave", 1f, true), (director.CurrentClip.name, source.volume, source.isPlaying && source.loop));
        source.time = 12f;
        Engine.Frame();
        source.time = 1f;
        Engine.Frame();
        Assert.Equal(10f, source.time);

        MusicDirector.StopMusic(1f);
        Engine.Run(1.1f);
        Assert.Equal(("", 0f), (MusicDirector.CurrentClipName, source.volume));
    }

    [Fact]
    public void TheLowPassFilterTurnsOnAndOffEvenWhilePaused()
    {
        var filter = Director().GetComponent<AudioLowPassFilter>();
        Time.timeScale = 0f;
        MusicDirector.LowPassFilter();
        Engine.Run(.4f);
        Assert.Equal(600f, filter.cutoffFrequency);
        MusicDirector.LowPassFilter(false);
        Engine.Run(.4f);
        Time.timeScale = 1f;
        Assert.Equal(22000f, filter.cutoffFrequency);
    }
}
