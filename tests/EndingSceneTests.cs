/*
 * Sends runs into the Ending scene and checks where each one goes next. EndRun loads an ending and
 * waits 1 s. EndingScene then asserts that the active scene is Ending, builds a director with
 * title and narration texts plus the requested ending prefabs, and returns the prefab matching the
 * currently loaded ending. Its camera answers every exit transition by ending it at once. Tests
 * follow the flow on to the gallery, the whistle of time or the loading screen, and check skin
 * changes and renames.
 */
using System.Collections.Generic;
using Bridavia;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Runs that end in the Ending scene, built as it holds them: a camera whose exit transitions end
/// at once, the director with its texts, and endings of src/Resources/Endings/Prefabs.
/// </summary>
public class EndingSceneTests : CameraSceneTest
{
    ISceneService Scenes => Core.Get<ISceneService>();
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Set by each EndingScene call to the director's title text.
    /// </summary>
    TextMeshProUGUI title;

    void EndRun(EndingTypes ending)
    {
        GameplayDirector.LoadEnding(ending);
        Engine.Run(1f);
    }

    /// <summary>Builds the Ending scene with the given endings and returns the one on show.</summary>
    EndingBehaviour EndingScene(params EndingTypes[] held)
    {
        Assert.Equal("Ending", Scene);
        var camera = new GameObject("EndingCamera");
        Events.Subscribe<E_CameraTransitionExit>(camera, e => e.OnTransitionExitEnded());
        var root = Menus.Root("Ending");
        var director = root.AddComponent<EndingDirector>();
        director.itemsPerRow = 10;
        Ui.Set(director, "title", title = Menus.Text(root, "Title"));
        Ui.Set(director, "narration", Menus.Text(root, "Narration"));
        foreach (var ending in held)
            Object.Instantiate(Resources.Load<EndingBehaviour>($"Endings/Prefabs/Ending{(int)ending:000}_{ending}"), root.transform);
        root.SetActive(true);
        Engine.Frame();
        // Array.Find returns null when no built prefab matches currentLoadedEnding.
        return System.Array.Find(root.GetComponentsInChildren<EndingBehaviour>(), e => e.endingData.endingType == EndingDirector.currentLoadedEnding.Value);
    }

    [Fact]
    public void AnEndingShowsItsTitleUntilItHasPlayedThenTheGameGoesOnByItself()
    {
        PlayScene();
        EndRun(EndingTypes.StabDragon);
        var shown = EndingScene(EndingTypes.PickupAnvil, EndingTypes.StabDragon);
        Assert.Equal("endings/stabdragon/title", title.text);
        // The shown ending sits at the origin, and the object FindObjectOfType returns is expected
        // at (-75, 0).
        Assert.Equal(Vector3.zero, shown.transform.position);
        Assert.Equal(new Vector3(-75, 0), Object.FindObjectOfType<EndingBehaviour>().transform.position);

        // A first ending cannot be skipped; it stays its delay after its animation, at the text
        // speed (1.2 by default).
        Events.Trigger(new E_SkipCinematic());
        Engine.Run(2f);
        shown.AnimationCompleted();
        // 4 s after the animation the scene is still Ending; 0.3 s later it is the gallery, in
        // gallery-only view.
        Engine.Run(4f);
        Assert.Equal("Ending", Scene);
        Engine.Run(.3f);
        Assert.Equal("Galery", Scene);
        Assert.True(Scenes.GalleryOnlyView);

        // The gallery's replay is skippable and comes back to the full gallery.
        Core.Get<IEndingService>().LoadEnding(new EndingCinematicConfiguration { ending = EndingTypes.StabDragon, skippable = true }, useTransition: false);
        Engine.Frame();
        EndingScene(EndingTypes.StabDragon);
        Events.Trigger(new E_SkipCinematic());
        // With skippable set, 0.1 s after the skip event the scene is the gallery with the full
        // view back.
        Engine.Run(.1f);
        Assert.Equal("Galery", Scene);
        Assert.False(Scenes.GalleryOnlyView);

        // A pending respawn leaves the ending for the whistle of time.
        PlayScene();
        // Respawn id 1 is pending when this run ends, so the scene after the ending is
        // WhistleOfTime rather than the gallery.
        GameplayDirector.SetRespawnPoint(Vector3.zero, 1);
        EndRun(EndingTypes.PickupAnvil);
        EndingScene(EndingTypes.PickupAnvil).AnimationCompleted();
        Engine.Run(6f);
        Assert.Equal("WhistleOfTime", Scene);
    }

    [Fact]
    public void WithoutScreamersAnEndingLosesItsScreamsBesideASilentSource()
    {
        // With screamers off, the added ending object's Scream source has its clip cleared after
        // one frame, beside a silent source that has no clip.
        Core.Get<IMainDatabaseOptionsService>().SetScreamersAllowed(false);
        PlayScene();
        EndRun(EndingTypes.PickupAnvil);
        var shown = EndingScene(EndingTypes.PickupAnvil);
        var ending = new GameObject("Screamer");
        ending.SetActive(false);
        ending.AddComponent<EndingBehaviour>().endingData = shown.endingData;
        Child(ending, "Silent").AddComponent<AudioSource>();
        var scream = Child(ending, "Scream").AddComponent<AudioSource>();
        scream.clip = new AudioClip { name = "Scream" };
        ending.SetActive(true);
        Engine.Frame();

        Assert.Null(scream.clip);
    }

    [Fact]
    public void TheSameEndingTwiceReadsItsIntroOnceThenTheLoadingSaysAgain()
    {
        PlayScene();
        EndRun(EndingTypes.PickupAnvil);
        EndingScene(EndingTypes.PickupAnvil).AnimationCompleted();
        Engine.Run(6f);
        // As the gallery's falling cell does.
        Core.Get<ISessionService>().SetDiscovered(EndingTypes.PickupAnvil);

        // The repeat run narrates PickupAnvil's next-intro text, and a space press within 0.7 s
        // does not end the initial cinematic.
        var narrated = new List<string>();
        var ended = 0;
        PlayScene(() =>
        {
            InitialCinematic();
            Events.Subscribe<E_Narrate>(fullBed, e => narrated.Add(e.text));
            Events.Subscribe<E_InitialCinematicEnded>(fullBed, () => ended++);
        });
        Engine.Run(.5f);
        Assert.Equal(new[] { "endings/pickupanvil/nextintrotext" }, narrated);
        ReInput.controllers.Keyboard.Press(KeyCode.Space);
        Engine.Run(.7f);
        ReInput.controllers.Keyboard.Release(KeyCode.Space);
        Assert.Equal(0, ended);

        EndRun(EndingTypes.PickupAnvil);
        EndingScene(EndingTypes.PickupAnvil);
        // Ending the same run again and skipping goes to Loading, where the controller puts the
        // repeated-ending term into the time field.
        Events.Trigger(new E_SkipCinematic());
        Engine.Run(.1f);
        Assert.Equal("Loading", Scene);
        var root = Menus.Root("Loading");
        var info = root.AddComponent<LoadingInformationController>();
        Ui.Set(info, "timeInLastRun", Menus.Text(root, "Time"));
        Ui.Set(info, "playersEndingsUnlockedPercentage", Menus.Text(root, "Players"));
        Ui.Set(info, "endingRepeatedTimeKey", Menus.Term("Again?"));
        Ui.Set(info, "playersPercentageKey", Menus.Term("{0} of players"));
        root.SetActive(true);
        Engine.Frame();
        // The same read flag lets the next run's intro skip (CinematicTests).
        Assert.Equal("Again?", root.transform.Find("Time").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void AnEndingsSkinChangesBeforeItOrOnTheNewGameAfterItAndItsRenameComesOnTheNextRun()
    {
        var progression = Core.Get<IProgressionService>();
        var skins = Core.Get<IHeroSkinsService>();
        // In BeforeEnding mode the skin stays Normal through EndRun and becomes Anvil once the
        // Ending scene is built.
        progression.GetEndingData(EndingTypes.PickupAnvil).changeSkinMode = ChangeSkinModes.BeforeEnding;
        PlayScene();
        EndRun(EndingTypes.PickupAnvil);
        Assert.Equal(HeroSkinTypes.Normal, (HeroSkinTypes)skins.Current.ID);
        EndingScene(EndingTypes.PickupAnvil);
        Assert.Equal(HeroSkinTypes.Anvil, (HeroSkinTypes)skins.Current.ID);

        // In OnNewGame mode with overrideName and the rename key captain, unlocking the ending and
        // starting a new run gives the Pirate skin and sets the hero parameter to the rename key's
        // term.
        var pirate = progression.GetEndingData(EndingTypes.AboardPirateShip);
        pirate.changeSkinMode = ChangeSkinModes.OnNewGame;
        pirate.overrideName = true;
        pirate.keyToRenameOnNextRun = "captain";
        progression.UnlockEnding(EndingTypes.AboardPirateShip);
        PlayScene();
        Assert.Equal(HeroSkinTypes.Pirate, (HeroSkinTypes)skins.Current.ID);
        Assert.Equal("parameters/lonkrenames/captain", Core.Get<ILocalizationParametersService>()[LocalizationParameterKeys.hero]);
    }
}
