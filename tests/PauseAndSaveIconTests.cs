/*
 * Checks that moving to gameplay saves the game behind a save icon, and that a pause menu stops
 * and resumes the run. The save test writes a value and changes scene. It expects the icon's fade
 * to play forward, then backward after about three seconds, and a non-empty save file whose value
 * survives a reboot. The pause tests build the pause hierarchy by hand in BuildPause, which
 * PlayGameplay or PlayScene runs so the pause is part of the scene, and drive it only through
 * PressEscape and button clicks. Assertions read the controller's state, the time scale, the music
 * director's low-pass filter and the active scene.
 */
using System.Collections.Generic;
using System.IO;
using Bridavia;
using DG.Tweening;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveIconTests : TestGame
{
    [Fact]
    public void ASceneChangeShowsTheSaveIconAndWritesTheSaveThatARestartReads()
    {
        // The value is written before the scene change, so the save that the change triggers has
        // to carry it.
        Core.Get<IDataBase>().Set("gems", 3);

        Core.Get<ISceneService>().GoToGameplay();
        var icon = Object.FindObjectOfType<SaveInProgressController>();
        var fade = icon.GetComponent<DOTweenAnimation>();
        // Playing forward means the icon is fading in; PlayedBackwards stays false until it starts
        // fading out.
        Assert.True(fade.Playing && !fade.PlayedBackwards);
        Assert.Equal("MinionEatingPizza", icon.GetComponentInChildren<Animator>().CurrentState);
        Assert.True(new FileInfo(Path.Combine(dataPath, "Save.sav")).Length > 0);
        // 3.1 seconds is long enough for the icon to start fading out again.
        Engine.Run(3.1f);
        Assert.True(fade.PlayedBackwards);
        // Boot starts the game again from what was saved, so reading 3 back shows the scene change
        // wrote it.
        Boot();
        Assert.Equal(3, Value(Core.Get<IDataBase>().Load("gems", 0)));
    }
}

/// <summary>
/// A run with its pause built as the gameplay scene holds it: the pause controller on a canvas
/// group, its hidden structure with the continue, options and exit buttons and the pause info,
/// and the scene's event system.
/// </summary>
public class PauseTests : CameraSceneTest
{
    PauseController pause;
    GameObject structure;
    TextMeshProUGUI endingsText, timeText;

    /// <summary>
    /// Every serialized reference is set with Set while the structure is hidden, and only then is
    /// the root activated and a frame run, so the controller starts with all its fields in place.
    /// </summary>
    void BuildPause()
    {
        Ui.AddEventSystem();
        var root = Menus.Root("Pause");
        var canvas = root.AddComponent<CanvasGroup>();
        pause = root.AddComponent<PauseController>();
        structure = Menus.Child(root, "Structure");
        // The structure starts hidden; only a pause shows it.
        structure.SetActive(false);
        var info = structure.AddComponent<PauseProgressionInfoController>();
        Set(info, "endingsUnlocked", endingsText = Menus.Text(structure, "Endings"));
        Set(info, "timePlaying", timeText = Menus.Text(structure, "Time"));
        Set(pause, "canvasGroup", canvas);
        Set(pause, "structure", structure);
        Set(pause, "progressionInfo", info);
        // Each field is the object's name plus Button, for example continueButton, and PauseButton
        // later finds the same objects by that name.
        foreach (var name in new[] { "continue", "options", "exit" })
            Set(pause, name + "Button", Menus.Button(structure, name));
        root.SetActive(true);
        Engine.Frame();
    }

    Button PauseButton(string name) => structure.transform.Find(name).GetComponent<Button>();

    /// <summary>
    /// Releasing and running a second frame lets the next call count as a new press rather than a
    /// held key.
    /// </summary>
    void PressEscape()
    {
        ReInput.controllers.Keyboard.Press(KeyCode.Escape);
        Engine.Frame();
        ReInput.controllers.Keyboard.Release(KeyCode.Escape);
        Engine.Frame();
    }

    [Fact]
    public void EscapePausesTheRunUntilEscapeOrContinue()
    {
        var progression = Core.Get<IProgressionService>();
        foreach (var ending in new[] { EndingTypes.PickupAnvil, EndingTypes.HugBoulder, EndingTypes.BreakSpaceTimeContinuum })
            progression.UnlockEnding(ending);
        progression.AddTimePlaying(100f);
        PlayGameplay(BuildPause);
        var filter = MusicTests.Director().GetComponent<AudioLowPassFilter>();
        var calls = new List<string>();
        Events.Subscribe<E_OnGamePaused>(structure, () => calls.Add("paused"));
        Events.Subscribe<E_OnGameUnpaused>(structure, () => calls.Add("unpaused"));
        Engine.Run(2f);

        PressEscape();
        // The run time is read right after pausing, so comparing it after a further second shows
        // the run clock stopped.
        float runTime = GameplayDirector.CurrentRunTime;
        Engine.Run(1f);
        Assert.True(pause.Paused && structure.activeSelf);
        Assert.Equal((0f, 600f, runTime), (Time.timeScale, filter.cutoffFrequency, GameplayDirector.CurrentRunTime));
        // The three endings unlocked above show as 3/100, and the 100 seconds added plus the 2
        // seconds played before pausing make 102 seconds, shown as 000:01:42.
        Assert.Equal(("3/100", "000:01:42"), (endingsText.text, timeText.text));
        PressEscape();
        // The 0.4 second wait gives the pause time to close before checking it is hidden.
        Engine.Run(.4f);
        Assert.False(pause.Paused || structure.activeSelf);
        Assert.Equal((1f, 22000f), (Time.timeScale, filter.cutoffFrequency));

        PressEscape();
        Ui.Click(PauseButton("continue"));
        Assert.Equal((false, 1f), (pause.Paused, Time.timeScale));
        // Unpausing by escape and by the continue button both raise the unpaused event, so the
        // list alternates.
        Assert.Equal(new[] { "paused", "unpaused", "paused", "unpaused" }, calls);
    }

    [Fact]
    public void EscapeDoesNotPauseDuringACinematicNorOnceAnEndingLoads()
    {
        PlayScene(BuildPause);
        // Half a second into a one-second cinematic, escape is ignored and time keeps running.
        Cinematic(Step<DelayCinematicStep>(("delay", 1f))).Play();
        Engine.Run(.5f);
        PressEscape();
        Assert.Equal((false, 1f), (pause.Paused, Time.timeScale));
        Engine.Run(1f);

        // The ending waits 10 seconds before loading, yet escape is already refused while it is
        // pending.
        GameplayDirector.LoadEnding(EndingTypes.PickupAnvil, 10f);
        PressEscape();
        Assert.Equal((false, 1f), (pause.Paused, Time.timeScale));
    }

    [Fact]
    public void FromThePauseTheOptionsComeBackAndLeavingGoesToTheTitleOrTheGallery()
    {
        var options = Core.Get<IOptionsService>();
        PlayGameplay(BuildPause);
        PressEscape();
        Ui.Click(PauseButton("options"));
        Engine.Run(.5f);
        Assert.True(options.IsDisplayed);
        // While the options are open the pause stays up, but its canvas group takes no input.
        Assert.False(pause.GetComponent<CanvasGroup>().interactable);
        PressEscape();
        Assert.False(options.IsDisplayed);
        Assert.True(pause.Paused && pause.GetComponent<CanvasGroup>().interactable);
        // Closing the options with escape gives focus back to the options button.
        Assert.Equal(PauseButton("options").gameObject, EventSystem.current.currentSelectedGameObject);

        Ui.Click(PauseButton("exit"));
        Engine.Frame();
        // Leaving from the pause restores the time scale to 1.
        Assert.Equal(("Title", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));

        // Once an ending is unlocked, the same exit button leads to the Galery scene instead of
        // the title.
        Core.Get<IProgressionService>().UnlockEnding(EndingTypes.HugBoulder);
        PlayGameplay(BuildPause);
        PressEscape();
        Ui.Click(PauseButton("exit"));
        Engine.Frame();
        Assert.Equal("Galery", SceneManager.GetActiveScene().name);
    }
}
