/*
 * Builds the title screen in code and plays it with a simulated keyboard. A key reveals the save
 * slots, a slot click starts the game, holding Escape quits, holding Delete empties a slot, and
 * the options screen blocks the title while open. BuildTitle must run first, since it fills the
 * fields the tests read. Tap and Hold advance frames while keys are down.
 */
using System.Linq;
using Bridavia;
using DG.Tweening;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : TestGame
{
    Keyboard Keys => ReInput.controllers.Keyboard;
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();
    TitleDirector title;
    SaveSlotController[] slots;
    SaveSlotController unsaved;
    Button optionsButton;
    CanvasGroup canvas;

    /// <summary>The title scene: the director, its save panel of three slots and one slot that saves nothing.</summary>
    void BuildTitle()
    {
        // Wires the director's references and the panel's private fields by name, activates the
        // root last, then runs half a second so startup finishes.
        Ui.AddEventSystem();
        var root = Menus.Root("Title");
        title = root.AddComponent<TitleDirector>();
        canvas = root.AddComponent<CanvasGroup>();
        var panel = Menus.Add<SavePanelController>(root, "SavePanel");
        slots = new[] { Slot(panel.gameObject, "Slot1", true), Slot(panel.gameObject, "Slot2", true), Slot(panel.gameObject, "Slot3", true) };
        unsaved = Slot(root, "Unsaved", false);
        var tool = Menus.Button(root, "HeroTool");
        tool.gameObject.AddComponent<AppLauncher>();
        Ui.Set(panel, "slotWithoutSave", unsaved);
        Ui.Set(panel, "heroToolButton", tool);
        optionsButton = Menus.Button(root, "Options");
        title.holder = Menus.Add<ExitHolder>(root, "ExitHolder");
        title.fader = Menus.Add<Image>(root, "Fader");
        title.optionsButton = optionsButton;
        title.canvasGroup = canvas;
        title.pressStart = Menus.Child(root, "PressStart");
        title.logoTween = Menus.Add<DOTweenAnimation>(root, "Logo");
        title.savePanelTween = panel.gameObject.AddComponent<DOTweenAnimation>();
        title.saveSlots = slots;
        root.SetActive(true);
        Engine.Run(0.5f);
    }

    static SaveSlotController Slot(GameObject parent, string name, bool saveable)
    {
        // isSaveableSlot false marks the slot that never stores a save.
        var slot = Menus.Child(parent, name);
        var fields = new object[] { Menus.Text(slot, "Number"), Menus.Text(slot, "Progress"), Menus.Text(slot, "Date"), Menus.Text(slot, "New") };
        slot.AddComponent<Image>();
        var button = slot.AddComponent<Button>();
        button.image = slot.GetComponent<Image>();
        slot.AddComponent<FTUXComponent>();
        var controller = slot.AddComponent<SaveSlotController>();
        var names = new[] { "slotNumberText", "progressText", "dateText", "newLabel" };
        // names and fields share one order, so index i pairs each private text field with its
        // child text.
        for (int i = 0; i < names.Length; i++) Ui.Set(controller, names[i], fields[i]);
        Ui.Set(controller, "button", button);
        Ui.Set(controller, "newGameLabel", Menus.Term("New game"));
        Ui.Set(controller, "noSaveLabel", Menus.Term("No save"));
        Ui.Set(controller, "isSaveableSlot", saveable);
        return controller;
    }

    static string Shown(SaveSlotController slot, string text) => slot.transform.Find(text).GetComponent<TextMeshProUGUI>().text;

    void Tap(KeyCode key)
    {
        Keys.Press(key);
        Engine.Frame();
        Keys.Release(key);
        Engine.Frame();
    }

    static void Hold(float seconds)
    {
        // Advances in 0.1 s frames until roughly the given time has passed, so a held key is seen
        // on every frame.
        for (float t = 0; t < seconds; t += 0.1f) Engine.Frame(0.1f);
    }

    [Fact]
    public void AnyKeyOpensTheSlotsAndTheChosenSlotStartsTheGameAfterTheCameraTransition()
    {
        BuildTitle();
        var camera = new GameObject("Camera");
        // The camera listener ends the exit transition at once, letting the chosen slot go on to
        // load.
        Events.Subscribe<E_CameraTransitionExit>(camera, e => e.OnTransitionExitEnded());
        Assert.True(title.logoTween.PlayedBackwards);

        // Return opens the save panel, hides the press-start prompt and selects the first slot.
        Tap(KeyCode.Return);
        Engine.Run(0.2f);
        Assert.False(title.savePanelTween.PlayedBackwards);
        Assert.False(title.pressStart.activeSelf);
        Assert.Equal(slots[0].gameObject, EventSystem.current.currentSelectedGameObject);

        Ui.Click(slots[1]);
        Engine.Frame();

        // Slots are zero-based, so clicking the second slot sets CurrentSlot 1. The test also
        // expects time-attack mode and the Loading scene.
        Assert.Equal(1, Slots.CurrentSlot);
        Assert.True(Core.Get<IProgressionService>().IsTimeAttack());
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HoldingCancelQuitsAndTheOptionsButtonBlocksTheTitleUntilOptionsClose()
    {
        BuildTitle();
        Ui.Click(optionsButton);
        Engine.Run(0.5f);
        Assert.True(Core.Get<IOptionsService>().IsDisplayed);
        Assert.False(canvas.interactable);

        Core.Get<IOptionsService>().Hide();
        Engine.Run(0.5f);
        Assert.True(canvas.interactable);
        Assert.Equal(optionsButton.gameObject, EventSystem.current.currentSelectedGameObject);

        // Escape held for only 0.5 s does not quit, and the exit holder fades back to alpha 0;
        // holding it for 2 s quits.
        Keys.Press(KeyCode.Escape);
        Engine.Run(0.5f);
        Keys.Release(KeyCode.Escape);
        Hold(2f);
        Assert.False(Application.QuitRequested);
        Assert.Equal(0, title.holder.GetComponent<CanvasGroup>().alpha);

        Keys.Press(KeyCode.Escape);
        Hold(2f);
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void SlotsShowTheirSavesAndHoldingDeleteEmptiesTheSelectedOne()
    {
        // Slot 0 gets a hero name, the time-attack flag and 3725 s of play; slot 1 becomes current
        // and unlocks one ending.
        Slots.Save(0, LocalizationParameterKeys.hero.ToString(), "Bartholomew");
        Slots.Save(0, "TimeAttack", true);
        Slots.Save(0, "TimePlaying", 3725f);
        Slots.CurrentSlot = 1;
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.HugBoulder);
        BuildTitle();

        // The name is cut to ten characters plus an ellipsis. The time-attack slot shows its play
        // time as the date, slot 1 shows its save time with the space turned into a line break,
        // and slot 2 shows the new-game label.
        Assert.Equal("#1: Bartholome...", Shown(slots[0], "Number"));
        Assert.Equal("0%", Shown(slots[0], "Progress"));
        Assert.Equal(InsideGameTime.GetTimeFormat(3725f), Shown(slots[0], "Date"));
        Assert.Contains("#2: ", Shown(slots[1], "Number"));
        Assert.Equal("1%", Shown(slots[1], "Progress"));
        Assert.Equal(Value(Slots.GetSlotSaveTime(1)).ToString().Replace(' ', '\n'), Shown(slots[1], "Date"));
        Assert.Equal("New game", Shown(slots[2], "New"));
        // Saving a value to slot 3 still leaves it counted as empty.
        Slots.Save(3, "TimeAttack", true);
        Assert.True(Value(Slots.IsSlotEmpty(3)));

        Ui.Select(slots[0]);
        // Delete must be held about 10 s on the selected slot: it is still saved at 9.5 s and
        // empty by 10.1 s, while slot 1 is untouched.
        Keys.Press(KeyCode.Delete);
        Hold(9.5f);
        Assert.False(Value(Slots.IsSlotEmpty(0)));
        Hold(0.6f);
        Keys.Release(KeyCode.Delete);

        Assert.True(Value(Slots.IsSlotEmpty(0)));
        Assert.False(Value(Slots.IsSlotEmpty(1)));
        Assert.Equal("New game", Shown(slots[0], "New"));
    }
}
