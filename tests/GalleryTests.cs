/*
 * Checks the endings gallery, built by hand the way the scene holds it. Grid cells show each
 * ending as unlocked, hinted or locked; newly unlocked endings scale in once; selecting a cell
 * fills in the title and hint; and a double click on an unlocked ending replays it. Further tests
 * cover the read-only view that starts a new run, the skin chosen after a finished run, and Escape
 * closing the character panel before leaving to the title.
 */
using Bridavia;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GalleryTests : GameplayTest
{
    IProgressionService Progression => Core.Get<IProgressionService>();
    GalleryController gallery;
    EndingsGridController grid;
    MainMenuDirector menu;

    /// <summary>The gallery scene: the menu director, the gallery with its panel texts and the grid's cell template.</summary>
    void BuildGallery()
    {
        // Ui.Set assigns the controllers' fields by name, so each field string must match a field
        // name exactly.
        Ui.AddEventSystem();
        var camera = new GameObject("Camera");
        // The camera answers each exit transition at once, so scene changes started from the menu
        // finish without waiting for an animation.
        Events.Subscribe<E_CameraTransitionExit>(camera, e => e.OnTransitionExitEnded());
        // The root's name matches the "Galery" scene name that the read-only test asserts.
        var root = Menus.Root("Galery");
        root.AddComponent<AudioSource>();
        root.AddComponent<PitchTester>();
        root.AddComponent<CanvasGroup>();
        gallery = root.AddComponent<GalleryController>();
        grid = Menus.Add<EndingsGridController>(root, "Scroll");
        var layout = Menus.Add<GridLayoutGroup>(grid.gameObject, "Grid");
        Ui.Set(grid, "gridLayout", layout);
        // The cell is the grid's template, which is why counts of the grid's children subtract
        // one.
        var cell = Menus.Child(layout.gameObject, "Cell");
        cell.AddComponent<DoubleClickEvent>();
        var controller = cell.AddComponent<EndingCellController>();
        foreach (var image in new[] { "highlighter", "preview", "background", "hintIcon", "hintIconAnimated", "frame", "nail", "shadow" })
            Ui.Set(controller, image, Menus.Add<Image>(cell, image));
        foreach (var text in new[] { "endingsUnlockedText", "endingTitle", "endingHint" })
            Ui.Set(gallery, text, Menus.Text(root, text));
        Ui.Set(gallery, "optionsButton", Menus.Button(root, "Options"));
        Ui.Set(gallery, "charactersButton", Menus.Button(root, "Characters"));
        Ui.Set(gallery, "scrollController", grid);
        // The title format puts the number before the name. Worked: "#2 ???" for a hinted locked
        // ending, "#1 endings/pickupanvil/title" for an unlocked one.
        Ui.Set(gallery, "endingTitleBase", Menus.Term("#{0} {1}"));
        Ui.Set(gallery, "endingHintBase", Menus.Term("{0}"));

        menu = Menus.Add<MainMenuDirector>(root, "Menu");
        menu.playButton = Menus.Button(root, "Play");
        menu.playProtoButton = Menus.Button(root, "PlayProto");
        menu.exitButton = Menus.Button(root, "Exit");
        menu.galleryController = gallery;
        Ui.Set(menu, "canvasGroup", root.GetComponent<CanvasGroup>());
        Ui.Set(menu, "FTUXGalleryLoaded", menu.gameObject.AddComponent<FTUXComponent>());
        Ui.Set(menu, "FTUXPressPlayInGallery", menu.gameObject.AddComponent<FTUXComponent>());
        foreach (var part in new[] { "rightPanel", "leftMargin", "rightMargin" })
            Ui.Set(menu, part, Menus.Child(root, part));
        root.SetActive(true);
        Engine.Frame();
    }

    string Shown(string text) => gallery.transform.Find(text).GetComponent<TextMeshProUGUI>().text;
    Transform Frame(EndingTypes ending) => grid.GetCell(ending).transform.Find("background");

    [Fact]
    public void TheGridShowsEachEndingByStatusNewOnesFallOnceAndAnUnlockedOneReplays()
    {
        // PickupAnvil and hint 0 are saved before the reboot, so they count as already seen.
        // StabDragon, unlocked after the reboot, counts as new.
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        Progression.CollectHint(0);
        DatabaseUtils.PersistAllDatabases();
        Boot();
        Progression.UnlockEnding(EndingTypes.StabDragon);
        Core.Get<ISceneService>().GoToGallery(false);
        Engine.Frame();
        BuildGallery();

        Assert.Equal("2/101", Shown("endingsUnlockedText"));
        // The grid holds 100 cells for the 101 endings once the template is left out.
        Assert.Equal(100, grid.transform.Find("Grid").childCount - 1);
        // The new ending's frame starts at scale zero and is marked as discovered in the session
        // at once; after 3 seconds it has reached full scale.
        Assert.Equal(Vector3.zero, Frame(EndingTypes.StabDragon).localScale);
        Assert.True(Frame(EndingTypes.PickupAnvil).gameObject.activeSelf);
        Assert.False(Frame(EndingTypes.DestroyAllPots).gameObject.activeSelf);
        Assert.True(Core.Get<ISessionService>().IsDiscovered(EndingTypes.StabDragon));
        Engine.Run(3f);
        Assert.Equal(Vector3.one, Frame(EndingTypes.StabDragon).localScale);

        // CrushedByOwnStuff shows its number and hint key but a hidden title. DestroyAllPots,
        // which has no hint, shows "???" as its hint.
        Ui.Select(grid.GetCell(EndingTypes.CrushedByOwnStuff));
        Assert.Equal("#2 ???", Shown("endingTitle"));
        Assert.Equal("endings/crushedbyownstuff/hint", Shown("endingHint"));
        Ui.Select(grid.GetCell(EndingTypes.DestroyAllPots));
        Assert.Equal("???", Shown("endingHint"));
        Ui.Select(grid.GetCell(EndingTypes.PickupAnvil));
        Assert.Equal("#1 endings/pickupanvil/title", Shown("endingTitle"));

        // Two clicks on the same cell make the double click that replays an unlocked ending.
        Ui.Click(grid.GetCell(EndingTypes.PickupAnvil));
        Ui.Click(grid.GetCell(EndingTypes.PickupAnvil));
        Engine.Frame();
        Assert.Equal(EndingTypes.PickupAnvil, Core.Get<IEndingService>().CinematicConfiguration.ending);
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);

        Core.Get<ISceneService>().GoToGallery(false);
        Engine.Frame();
        BuildGallery();
        // After returning to the gallery, StabDragon's frame is already at full scale, so each new
        // ending falls in only once.
        Assert.Equal(Vector3.one, Frame(EndingTypes.StabDragon).localScale);
    }

    [Fact]
    public void TheReadOnlyViewHidesTheRightPanelAndPlaysANewRunOnceTheFallsEnd()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        Core.Get<ISceneService>().GoToGallery(true);
        Engine.Frame();
        BuildGallery();

        // The read-only view hides the right panel, keeps the left margin and makes the gallery
        // ignore input.
        Assert.False(menu.transform.parent.Find("rightPanel").gameObject.activeSelf);
        Assert.True(menu.transform.parent.Find("leftMargin").gameObject.activeSelf);
        Assert.False(gallery.GetComponent<CanvasGroup>().interactable);
        // The scene is still the gallery 1.5 seconds in and is Loading by 2.5 seconds, once the
        // falls have ended.
        Engine.Run(1.5f);
        Assert.Equal("Galery", SceneManager.GetActiveScene().name);
        Engine.Run(1f);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AfterAFinishedRunTheMenuPutsOnTheSkinTheLastEndingGivesOnTheLoadScreen()
    {
        // The ending's data is changed at run time so that PickupAnvil changes the skin on the
        // load screen.
        Progression.GetEndingData(EndingTypes.PickupAnvil).changeSkinMode = ChangeSkinModes.OnLoadScreen;
        PlayGameplay();
        GameplayDirector.LoadEnding(EndingTypes.PickupAnvil);
        Engine.Run(.1f);
        Core.Get<ISceneService>().ExitEnding();
        Engine.Frame();
        BuildGallery();

        // The menu is built after the ending exits, and it puts on the Anvil skin.
        Assert.Equal(HeroSkinTypes.Anvil, (HeroSkinTypes)Core.Get<IHeroSkinsService>().Current.ID);
    }

    [Fact]
    public void CancelClosesTheCharacterPanelBeforeLeavingToTheTitle()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        BuildGallery();
        var characters = gallery.transform.Find("Characters").GetComponent<Button>();
        // Escape is pressed through Rewired's keyboard controller.
        var keys = Rewired.ReInput.controllers.Keyboard;
        Ui.Click(characters);
        var panel = Object.FindObjectOfType<CharactersPanelController>();
        Assert.True(panel.Active);
        Assert.False(gallery.GetComponent<CanvasGroup>().interactable);

        keys.Press(KeyCode.Escape);
        Engine.Run(0.1f);
        keys.Release(KeyCode.Escape);
        // The first Escape only closes the character panel, gives the gallery its input back and
        // selects the Characters button again.
        Assert.False(panel.Active);
        Assert.True(gallery.GetComponent<CanvasGroup>().interactable);
        Assert.Equal(characters.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);

        keys.Press(KeyCode.Escape);
        Engine.Run(0.1f);
        // The second Escape, with no panel open, leaves to the Title scene.
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
    }
}
