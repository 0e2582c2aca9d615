/*
 * Builds the loading scene the way a new run enters it, then checks the loading delay, the switch
 * to Gameplay and the information texts. Any progression or session setup must happen before Load,
 * because the texts are checked right after the root's first frame.
 */
using Bridavia;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : TestGame
{
    IProgressionService Progression => Core.Get<IProgressionService>();
    LoadingScreen screen;
    TextMeshProUGUI timeText, playersText;

    /// <summary>The loading scene, entered as a new run does: its director and loader, and the information texts.</summary>
    void Load()
    {
        // Gameplay is requested and one frame is run before the Loading root is built.
        Core.Get<ISceneService>().GoToGameplayAsync();
        Engine.Frame();
        var root = Menus.Root("Loading");
        var director = root.AddComponent<LoadingDirector>();
        // The linear curve runs from 0.2 at 0 to 1 at 1.
        director.loadingDelayProgression = AnimationCurve.Linear(0, 0.2f, 1, 1);
        screen = root.GetComponent<LoadingScreen>();
        var info = root.AddComponent<LoadingInformationController>();
        Ui.Set(info, "timeInLastRun", timeText = Menus.Text(root, "Time"));
        Ui.Set(info, "playersEndingsUnlockedPercentage", playersText = Menus.Text(root, "Players"));
        Ui.Set(info, "percentageColor", Color.red);
        Ui.Set(info, "daysLaterKey", Menus.Term("{0} days later"));
        Ui.Set(info, "endingRepeatedTimeKey", Menus.Term("Again?"));
        Ui.Set(info, "playersPercentageKey", Menus.Term("{0} of players"));
        root.SetActive(true);
        Engine.Frame();
    }

    [Fact]
    public void TheDelayFollowsProgressionThenGameplayLoadsWhileTheTextsTellTheDaysAndThePlayers()
    {
        Progression.UnlockEnding(EndingTypes.StabDragon);
        Load();

        // With one ending unlocked, the curve is sampled at 0.01: 0.2 + 0.8 × 0.01 = 0.208, and 5
        // × 0.208 gives a base delay of 1.04 s. That is why the scene is still Loading at 0.9 s
        // and has become Gameplay at 1.2 s.
        Assert.Equal(5 * (0.2f + 0.8f * 0.01f), screen.baseDelay, 3);
        Assert.Equal("1 days later", timeText.text);
        // The percentage is wrapped in the red colour set above, #FF0000, and placed into the
        // players key.
        Assert.Matches(@"^<color=#FF0000>\d+(\.\d+)?%</color> of players$", playersText.text);
        Engine.Run(0.9f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Engine.Run(0.3f);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.True(Core.Get<ISceneService>().CurrentScene.HasSame(SceneTypes.Gameplay));
    }

    [Fact]
    public void TheFirstPlayShowsTheLoadingText()
    {
        Load();

        // With no ending unlocked, the players text shows Loading... instead of a percentage.
        Assert.Equal("Loading...", playersText.text);
    }

    [Fact]
    public void AnEndingWhoseTextWasReadShowsTheRepeatedTextAfterItsScene()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        Core.Get<ISessionService>().SetCinematicTextReaded(EndingTypes.PickupAnvil);
        // Once the ending's text has been read and its scene visited, the time text shows the
        // repeated key instead of the days count.
        Core.Get<ISceneService>().GoToEnding();
        Engine.Frame();
        Load();

        Assert.Equal("Again?", timeText.text);
    }
}
