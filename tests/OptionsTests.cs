/*
 * Opens the options screen, changes options through its widgets and applies them. It checks the
 * service, the audio mixer, the screen and the values shown again after a reboot. It also checks
 * that reopening leaves one handler per event and that an unlisted language code is ignored.
 * Widget finds controls under the view's Panel by path, and Shown reads the text of a control's
 * Value child.
 */
using System.Linq;
using Bridavia;
using TMPro;
using UnityEngine;
using Xunit;

public class OptionsTests : TestGame
{
    IOptionsService Options => Core.Get<IOptionsService>();
    OptionsController View => Object.FindObjectsOfType<OptionsController>(true).Single();
    T Widget<T>(string path) => View.transform.Find("Panel/" + path).GetComponent<T>();
    string Shown(string path) => Widget<Transform>(path).Find("Value").GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// An event system and one frame come first, and the 0.5s run lets the screen show before
    /// widgets are touched.
    /// </summary>
    void Open()
    {
        Ui.AddEventSystem();
        Engine.Frame();
        Options.DisplayOptions();
        Engine.Run(0.5f);
    }

    [Fact]
    public void TheOptionsScreenChangesEachOptionAndShowsItAgainAfterARestart()
    {
        int closed = 0;
        Events.Subscribe<E_OnOptionsClosed>(new GameObject("listener"), () => closed++);
        // Unlocked beforehand, and the palette step later must reach GreenBoy.
        Core.Get<IProgressionService>().UnlockMilestone(MilestoneTypes.KillJuan);
        Open();
        Assert.True(Options.IsDisplayed);

        // Three steps down leave the master volume at 7, which the mixer must hold as entry 7 of
        // the level data.
        Ui.Step(Widget<OptionSelectable>("GeneralContent/MasterVolume"), -3);
        Ui.Step(Widget<OptionSelectable>("GeneralContent/Resolution"), -1);
        Ui.Step(Widget<OptionSelectable>("GeneralContent/Fullscreen"), 1);
        Ui.Select(Widget<OptionTabElement>("Tabs/Controls"));
        // The keyboard, joystick and invert steps must give WASD, TypeC with its bottom-button
        // layout, and both axes inverted.
        Ui.Step(Widget<OptionSelectable>("ControlsContent/Keyboard"), 3);
        Ui.Step(Widget<OptionSelectable>("ControlsContent/Joystick"), 2);
        Ui.Step(Widget<OptionSelectable>("ControlsContent/InvertX"), 1);
        Ui.Step(Widget<OptionSelectable>("ControlsContent/InvertY"), 1);
        Ui.Select(Widget<OptionTabElement>("Tabs/Extras"));
        Ui.Step(Widget<OptionSelectable>("ExtrasContent/Palette"), 1);
        Ui.Step(Widget<OptionSelectable>("ExtrasContent/TextSpeed"), 1);
        Ui.Step(Widget<OptionSelectable>("ExtrasContent/Screamers"), 1);
        Ui.Select(Widget<TMP_InputField>("ExtrasContent/HeroName"));
        Widget<TMP_InputField>("ExtrasContent/HeroName").text = "Bob";
        // Apply must close the screen exactly once and leave it 1600 wide and windowed.
        Ui.Click(Widget<Transform>("Apply"));
        Engine.Run(0.5f);

        Assert.Equal(1, closed);
        Assert.False(Options.IsDisplayed);
        Assert.True(View.AudioMixer.GetFloat("MasterVolume", out float decibels));
        Assert.Equal(View.MasterLevelData.levels[7], decibels);
        Assert.Equal(1600, Screen.width);
        Assert.False(Screen.fullScreen);

        // After the reboot every value must come back from storage. The resolution label keeps its
        // trailing space.
        Boot();
        Open();
        Assert.Equal(7, Options.GetVolume(AudioGroups.Master));
        Assert.Equal("7", Shown("GeneralContent/MasterVolume"));
        Assert.Equal("1600 x 900, 60Hz ", Shown("GeneralContent/Resolution"));
        Assert.Equal("Off", Shown("GeneralContent/Fullscreen"));
        Assert.Equal("WASD", Shown("ControlsContent/Keyboard"));
        Assert.Equal(JoystickTypes.TypeC, Options.JoystickControlType);
        Assert.Equal(ButtonLayout.TypeC.bottomButtonAction, Core.Get<IInputService>().CurrentJoystickLayout.bottomButtonAction);
        Assert.True(Options.InvertXAxis && Options.InvertYAxis);
        Assert.Equal("On", Shown("ControlsContent/InvertY"));
        Assert.Equal(PaletteTypes.GreenBoy, Options.Palette);
        Assert.Equal("1.6", Shown("ExtrasContent/TextSpeed"));
        Assert.Equal("On", Shown("ExtrasContent/Screamers"));
        Assert.Equal("Bob", Widget<OptionInputParam>("ExtrasContent/HeroName").Text);
    }

    [Fact]
    public void OpeningTheOptionsAgainHandlesEachEventOnce()
    {
        Open();
        Ui.Click(Widget<Transform>("Apply"));
        Engine.Run(0.5f);
        Options.DisplayOptions();
        Engine.Run(0.5f);

        // The error must be logged only once. A second line would mean that reopening the screen
        // subscribed the view again.
        Events.Trigger(new E_StreamerModeError { exception = new System.Exception(), nonLocalizedMessage = "Connection error..." });

        Assert.Single(log, l => l.EndsWith("Connection error..."));
    }

    [Fact]
    public void ALanguageNotAmongTheOptionsIsNotApplied()
    {
        Open();

        // xx is not an offered language, so the stored language stays English.
        View.SetLanguage("xx");

        Assert.Equal("en", Options.Language);
    }
}
