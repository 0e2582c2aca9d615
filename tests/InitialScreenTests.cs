/*
 * Builds the first-run initial screen by hand, then walks through the language choice, the
 * screamers popup and the saving warning before checking the move to the Title scene and that a
 * second boot skips straight there. BuildInitialScreen sets every serialized field with Ui.Set and
 * fills the director's private panel dictionary through reflection, so it must run before any
 * click. Dispose resets the director's static instance so it does not outlive the test.
 */
using System;
using System.Collections;
using Bridavia;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InitialScreenTests : TestGame, IDisposable
{
    void IDisposable.Dispose()
    {
        Menus.ClearStatic(typeof(InitialScreenDirector), "instance");
        Dispose();
    }

    Button allow, warningOk;
    GameObject languages;

    /// <summary>The initial screen: its director, the camera transition and the three first-run panels.</summary>
    void BuildInitialScreen()
    {
        Ui.AddEventSystem();
        var root = Menus.Root("InitialScreen");
        var director = root.AddComponent<InitialScreenDirector>();
        Ui.Set(director, "transition", Menus.Add<ProCamera2DTransitionsFX>(root, "Camera"));

        languages = Menus.Child(root, "Languages");
        // The languages panel and the flag template both start inactive. The first assertion of
        // the test shows that the director itself switches the language panel on when the game
        // runs for the first time.
        languages.SetActive(false);
        var flag = Menus.Child(languages, "Flag");
        flag.SetActive(false);
        Ui.Set(flag.AddComponent<FlagCellController>(), "flag", Menus.Add<Image>(flag, "Content"));
        var language = languages.AddComponent<LanguageSelectionController>();
        Ui.Set(language, "cellTemplate", flag.GetComponent<FlagCellController>());
        Ui.Set(language, "cellsContainer", languages.transform);

        var popup = Menus.Add<PopupPanel>(root, "Popup");
        popup.gameObject.SetActive(false);
        allow = Menus.Button(popup.gameObject, "Accept");
        // The description, the accept button with its label and the cancel button are set in one
        // loop. The cancel label is found afterwards because it needs the Cancel button created
        // inside that loop.
        foreach (var (field, value) in new (string, object)[] { ("description", Menus.Text(popup.gameObject, "Text")), ("acceptButton", allow),
            ("acceptLabel", Menus.Text(allow.gameObject, "Label")), ("cancelButton", Menus.Button(popup.gameObject, "Cancel")) })
            Ui.Set(popup, field, value);
        Ui.Set(popup, "cancelLabel", Menus.Text(popup.transform.Find("Cancel").gameObject, "Label"));
        var screamers = Menus.Add<ScreamersSelectionPanel>(root, "Screamers");
        Ui.Set(screamers, "popup", popup);
        Ui.Set(screamers, "description", Menus.Term("ui/options/screamers"));

        var warning = Menus.Add<SavingWarningPanel>(root, "SavingWarning");
        warning.gameObject.SetActive(false);
        warningOk = Menus.Button(warning.gameObject, "Ok");
        Ui.Set(warning, "continueButton", warningOk);

        // panels is private, so it is read by reflection as a plain IDictionary. Its key enum
        // comes from the dictionary's first generic argument, and each state name is parsed into
        // that enum, so the test never names the enum type.
        var panels = (IDictionary)typeof(InitialScreenDirector).GetField("panels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(director);
        var states = panels.GetType().GetGenericArguments()[0];
        panels.Add(Enum.Parse(states, "LangSelect"), language);
        panels.Add(Enum.Parse(states, "ScreamersPreventSelection"), screamers);
        panels.Add(Enum.Parse(states, "SavingWarning"), warning);
        // The root is activated only after all fields and panels are set, and one frame then lets
        // the director start up.
        root.SetActive(true);
        Engine.Frame();
    }

    [Fact]
    public void TheFirstRunAsksLanguageScreamersAndWarnsOfSavingThenLaterRunsGoStraightToTheTitle()
    {
        BuildInitialScreen();
        Assert.True(languages.activeSelf);
        Engine.Run(1f);
        // Child 0 is the Flag template created above. The cell clicked at index 2 is the one whose
        // language is later read back as es.
        Ui.Click(languages.transform.GetChild(2));
        Assert.False(languages.activeSelf);
        Assert.Equal("Sustos", allow.transform.parent.Find("Text").GetComponent<TMPro.TextMeshProUGUI>().text);

        // Accepting the popup turns screamers on and brings up the saving warning.
        Ui.Click(allow);
        Assert.True(Core.Get<IMainDatabaseOptionsService>().ScreamersAllowed);
        Assert.True(warningOk.gameObject.activeInHierarchy);

        Ui.Click(warningOk);
        // The scene change is deferred: the scene is still InitialScreen at 0.4 s and becomes
        // Title by 0.6 s.
        Engine.Run(0.4f);
        Assert.Equal("InitialScreen", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);

        // After a reboot the stored choices persist, so the rebuilt screen keeps the language
        // panel hidden and reaches Title in one frame.
        Boot();
        BuildInitialScreen();
        Assert.False(languages.activeSelf);
        Engine.Frame();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.Equal("es", Core.Get<ILocalizationService>().CurrentLanguage);
        Assert.True(Core.Get<IMainDatabaseOptionsService>().ScreamersAllowed);
    }
}
