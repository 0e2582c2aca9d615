/*
 * Drives the whistle-of-time scene from start to finish. PlayWhistleScene records an ending, sets
 * a respawn with a chosen use count, and passes through the ending scene and back out. It then
 * builds a camera and a director with its fields wired in. Each test advances engine time and
 * checks the typed text, the tornado, the active scene and whether the respawn is kept.
 */
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The respawn scene a whistle of time leads to after an ending: the text is typed, then the
/// tornado brings the hero back to gameplay, unless the whistle was used too many times in a row.
/// </summary>
public class WhistleOfTimeTests : GameplayTest
{
    ISessionService Session => Core.Get<ISessionService>();
    TextMeshProUGUI message;
    GameObject tornado;

    void PlayWhistleScene(int uses)
    {
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.HugBoulder);
        Session.SetRespawn(new RespawnState());
        // The loop runs uses - 1 times, so uses: 3 adds two increments to the fresh respawn state.
        for (int i = 1; i < uses; i++) Session.IncreaseRespawnUses();
        Core.Get<ISceneService>().GoToEnding();
        Engine.Frame();
        Core.Get<ISceneService>().ExitEnding();
        Engine.Frame();

        var camera = new GameObject("Camera");
        // The camera stays inactive until all four components are added, so they are all present
        // when it is activated.
        camera.SetActive(false);
        camera.AddComponent<Camera>();
        camera.AddComponent<ProCamera2D>();
        camera.AddComponent<ProCamera2DTransitionsFX>();
        camera.AddComponent<CameraController>();
        camera.SetActive(true);
        var scene = new GameObject("Director");
        // The director is activated only after its fields are set through Set, so it starts with
        // them in place.
        scene.SetActive(false);
        var director = scene.AddComponent<WhistleOfTimeCinematicDirector>();
        message = new GameObject("Message").AddComponent<TextMeshProUGUI>();
        tornado = new GameObject("Tornado");
        Set(director, "message", message);
        Set(director, "text", new LocalizedString("Later, again"));
        Set(director, "tornado", tornado);
        // This is the ending that the second test expects the over-used whistle to unlock.
        Set(director, "blackHoleEnding", EndingTypes.BreakSpaceTimeContinuum);
        Set(director, "delayAfterText", .5f);
        scene.SetActive(true);
    }

    [Fact]
    public void TheTextIsTypedAndTheTornadoBringsBackTheRun()
    {
        PlayWhistleScene(uses: 1);
        // Run times add up, so the checks fall at 0.2, 1.2, 2.0 and 3.3 seconds after the scene
        // starts.
        Engine.Run(.2f);
        Assert.True(tornado.activeSelf);
        Assert.Equal("Lat", message.text);
        Engine.Run(1f);
        Assert.Equal("Later,", message.text);
        Engine.Run(.8f);
        Assert.Equal("Later, again", message.text);
        Assert.Equal("WhistleOfTime", SceneManager.GetActiveScene().name);
        // The full text is shown by 2.0 seconds while the scene is unchanged. The switch to
        // Gameplay is only checked after a further 1.3 seconds, a span that covers the 0.5 second
        // delayAfterText.
        Engine.Run(1.3f);
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.True(Session.HasRespawn());
    }

    [Fact]
    public void AThirdWhistleInARowFallsIntoTheBlackHoleEnding()
    {
        PlayWhistleScene(uses: 3);
        // One frame is enough here: by then the tornado is not active and no respawn is kept.
        Engine.Frame();
        Assert.False(tornado.activeSelf || Session.HasRespawn());
        Engine.Run(3f);
        Assert.True(Core.Get<IProgressionService>().IsEndingUnlocked(EndingTypes.BreakSpaceTimeContinuum));
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);
    }
}
