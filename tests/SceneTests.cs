/*
 * Drives the scene service through its flows and checks which scene is active after each request.
 * Every request is followed by Shown, which runs the frame that makes the new scene active.
 * Selectors.Boot resets the engine and edits the bootstrapper tag asset before booting, so the
 * arcade and free-game providers are tested against the default one.
 */
using System;
using System.Linq;
using Bridavia;
using Bridavia.Services.Bootstrapper;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Boots with other selector tags, as another build of the game ships them.</summary>
static class Selectors
{
    public static void Boot(Action<BootstrapperSelectorData> select)
    {
        // The reset comes first, and the loaded tag asset is edited in place, so the boot that
        // follows reads the changed tags.
        Engine.Reset();
        select(Resources.Load<BootstrapperSelectorData>(Constants.BOOTSTRAPPERS_DATA_PATH + Constants.TAGS_PATH));
        Engine.Boot("InitialScreen");
    }
}

public class SceneTests : TestGame
{
    ISceneService Scenes => Core.Get<ISceneService>();
    ISessionService Session => Core.Get<ISessionService>();
    IProgressionService Progression => Core.Get<IProgressionService>();

    /// <summary>Runs the frame that loads the requested scene and names the scene now active.</summary>
    string Shown()
    {
        Engine.Frame();
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void ScenesFollowTheRunsAndEndings()
    {
        Scenes.StartGame();
        Assert.Equal("Loading", Shown());
        Assert.True(Scenes.CurrentScene.HasSame(SceneTypes.Gameplay));

        // With an ending unlocked and a respawn set, leaving the ending goes to WhistleOfTime and
        // counts one consecutive respawn use.
        Progression.UnlockEnding(EndingTypes.HugBoulder);
        Scenes.GoToEnding();
        Shown();
        Session.SetRespawn(new RespawnState());
        Scenes.ExitEnding();
        Assert.Equal("WhistleOfTime", Shown());
        Assert.Equal(1, Session.RespawnConsecutiveUses);

        // Without a respawn, and while the ending is still undiscovered, leaving it opens the
        // gallery in view-only mode and the consecutive count drops to 0.
        Session.RemoveRespawn();
        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Galery", Shown());
        Assert.True(Scenes.GalleryOnlyView);
        Assert.Equal(0, Session.RespawnConsecutiveUses);

        // Once the ending is discovered, both leaving the gallery and leaving the ending return to
        // Loading.
        Session.SetDiscovered(EndingTypes.HugBoulder);
        Scenes.ExitGallery();
        Assert.Equal("Loading", Shown());
        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Loading", Shown());

        // A gallery opened with false becomes the place the ending exit returns to, and
        // GalleryOnlyView stays off.
        Scenes.GoToGallery(false);
        Shown();
        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Galery", Shown());
        Assert.False(Scenes.GalleryOnlyView);

        Scenes.GoToGameplay();
        Shown();
        Scenes.ExitGameplay();
        Assert.Equal("Galery", Shown());
        // Leaving gameplay went to the gallery, and after persist and Boot, StartGame is expected
        // to open the gallery again.
        DatabaseUtils.PersistAllDatabases();
        Boot();
        Scenes.StartGame();
        Assert.Equal("Galery", Shown());
    }

    [Fact]
    public void LeavingGameplayWithoutEndingsGoesToTheTitle()
    {
        Scenes.GoToGameplay();
        Shown();
        Scenes.ExitGameplay();

        Assert.Equal("Title", Shown());
        Assert.True(Scenes.PreviousScene.HasSame(SceneTypes.Gameplay));
    }

    [Fact]
    public void AnAsyncLoadShowsItsSceneOnlyWhenAsked()
    {
        SceneData changedTo = default;
        Scenes.onSceneChanged += s => changedTo = s;
        var loader = Scenes.GetAsyncLoader(SceneTypes.Gameplay);

        // Start loads the scene without showing it, so InitialScreen stays active while the loader
        // reports that it is ready to activate.
        loader.Start();
        Assert.Equal("InitialScreen", Shown());
        Assert.True(loader.ReadyToActivate);

        // Only Show switches the active scene and raises onSceneChanged with the gameplay scene.
        loader.Show();
        Assert.Equal("Gameplay", Shown());
        Assert.True(changedTo.HasSame(SceneTypes.Gameplay));
    }

    [Fact]
    public void TheArcadeGoesBackToTheTitleAfterTenEndings()
    {
        Selectors.Boot(tags => tags.sceneProvider = SceneProviderType.ArcadeMode);
        Assert.IsType<ArcadeModeSceneProvider>(Scenes);
        // Nine endings are unlocked, so the ending exit still goes to the gallery. Unlocking
        // ThankYouForPlaying makes ten, and the exit then goes to the title even with a respawn
        // set.
        foreach (var ending in Progression.GetAllEndings().Take(9))
            Progression.UnlockEnding(ending.endingType);

        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Galery", Shown());

        Progression.UnlockEnding(EndingTypes.ThankYouForPlaying);
        Session.SetRespawn(new RespawnState());
        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Title", Shown());
    }

    [Fact]
    public void TheFreeGameLetsAPlayerWithLivesIntoARun()
    {
        Selectors.Boot(tags => tags.sceneProvider = SceneProviderType.FreeGame);
        Assert.IsType<FreeGameSceneProvider>(Scenes);

        // In the free game, StartGame opens Loading, and leaving the gallery after an ending also
        // returns to Loading.
        Scenes.StartGame();
        Assert.Equal("Loading", Shown());

        Progression.UnlockEnding(EndingTypes.HugBoulder);
        Scenes.GoToEnding();
        Shown();
        Scenes.ExitEnding();
        Assert.Equal("Galery", Shown());
        Scenes.ExitGallery();
        Assert.Equal("Loading", Shown());
    }
}
