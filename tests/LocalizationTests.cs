/*
 * Drives the options screen and the first-run flag panel to change the language. It checks that
 * localized texts refresh, that the choice is counted as made, and that it survives a reboot. Both
 * tests read the result through the localization service and LocalizationManager, and the flag
 * panel must also store its choice in the options service.
 */
using System.Linq;
using Bridavia;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : TestGame
{
    ILocalizationService Localization => Core.Get<ILocalizationService>();

    /// <summary>
    /// Builds a bare text bound to a term through a Localize component, so it shows what the
    /// current language gives for that term. It is built again after the reboot to read the saved
    /// language.
    /// </summary>
    TextMeshProUGUI LocalizedText(string term)
    {
        var go = new GameObject(term);
        var text = go.AddComponent<TextMeshProUGUI>();
        go.AddComponent<Localize>().Term = term;
        return text;
    }

    [Fact]
    public void ChangingTheLanguageRefreshesEveryTextAndIsKeptAfterARestart()
    {
        // A fresh game starts with no language chosen, and the last asserts expect that to change
        // once the choice is applied.
        Assert.False(Localization.IsLanguageSelected);
        var apply = LocalizedText("ui/options/apply");
        int refreshed = 0;
        // Counts refresh events, and the single language change below must raise exactly one.
        Localization.onLocalizeEvent += () => refreshed++;
        Ui.AddEventSystem();
        Engine.Frame();
        Core.Get<IOptionsService>().DisplayOptions();
        Engine.Run(0.5f);
        var view = Object.FindObjectsOfType<OptionsController>(true).Single();
        Assert.Equal("Apply", apply.text);

        var language = view.transform.Find("Panel/GeneralContent/Language");
        Assert.Equal("English", language.Find("Value").GetComponent<TextMeshProUGUI>().text);

        Ui.Step(language.GetComponent<OptionSelectable>(), 1);

        // One step forward from English lands on Spanish. Every bound text, including the options
        // screen's own Apply label, must already read the Spanish term.
        Assert.Equal("es", LocalizationManager.CurrentLanguageCode);
        Assert.Equal("Aplicar", apply.text);
        Assert.Equal("Aplicar", view.transform.Find("Panel/Apply/Label").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(1, refreshed);
        Ui.Click(view.transform.Find("Panel/Apply"));
        // Apply stores the choice before the reboot. Afterwards the language, the chosen flag and
        // a newly built text must all still be Spanish.
        Boot();

        Assert.Equal("es", LocalizationManager.CurrentLanguageCode);
        Assert.True(Localization.IsLanguageSelected);
        Assert.Equal("Aplicar", LocalizedText("ui/options/apply").text);
    }

    [Fact]
    public void TheFirstRunPanelOffersAFlagPerLanguageAndSetsTheChosenOne()
    {
        Ui.AddEventSystem();
        var panel = new GameObject("LanguagePanel");
        // The panel and template start inactive, so the controller and cell are filled in before
        // they wake. The template stays inactive, so GetComponentsInChildren, which skips inactive
        // objects by default, counts only the two cloned flags.
        panel.SetActive(false);
        var template = new GameObject("Flag");
        template.SetActive(false);
        template.transform.SetParent(panel.transform);
        new GameObject("Content", typeof(Image)).transform.SetParent(template.transform);
        Ui.Set(template.AddComponent<FlagCellController>(), "flag", template.transform.GetChild(0).GetComponent<Image>());
        var controller = panel.AddComponent<LanguageSelectionController>();
        Ui.Set(controller, "cellTemplate", template.GetComponent<FlagCellController>());
        Ui.Set(controller, "cellsContainer", panel.transform);

        controller.Activate();
        Engine.Frame();
        var flags = panel.GetComponentsInChildren<FlagCellController>();
        Assert.Equal(2, flags.Length);
        Assert.Equal(new[] { "en", "es" }, flags.Select(f => f.GetComponentInChildren<Image>().sprite?.name));
        // The first flag, English, must start as the event system's selected object.
        Assert.Equal(flags[0].gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);

        // Choosing the second flag must set Spanish in both services, mark the language as chosen
        // and hide the panel.
        Ui.Click(flags[1]);

        Assert.Equal("es", Localization.CurrentLanguage);
        Assert.True(Localization.IsLanguageSelected);
        Assert.Equal("es", Core.Get<IOptionsService>().Language);
        Assert.False(panel.activeSelf);
    }
}
