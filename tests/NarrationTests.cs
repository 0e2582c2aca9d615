/*
 * Builds a narration panel and checks how queued narrations, hint areas, option choices, treasure
 * messages and the narrative test component use it. Narrator stores the panel's parts in shared
 * fields and counts E_NarrationFinished. Each test passes it to PlayScene, then reads the text,
 * the panel alpha, the option buttons and that count.
 */
using System.Collections.Generic;
using Bridavia;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NarrationTests : CameraSceneTest
{
    CanvasGroup panel;
    TextMeshProUGUI text;
    Button[] options;
    /// <summary>
    /// Counts finished narrations for the whole test, incremented by the subscription made in
    /// Narrator.
    /// </summary>
    int finished;

    /// <summary>The narration panel of the scene, with two option buttons.</summary>
    void Narrator()
    {
        var narrator = new GameObject("Narration");
        // Stays inactive until every field is set, so the manager never wakes with empty
        // references.
        narrator.SetActive(false);
        panel = narrator.AddComponent<CanvasGroup>();
        text = Child(narrator, "Text").AddComponent<TextMeshProUGUI>();
        options = new[] { Child(narrator, "A").AddComponent<Button>(), Child(narrator, "B").AddComponent<Button>() };
        foreach (var option in options) Child(option.gameObject, "Text").AddComponent<TextMeshProUGUI>();
        var manager = narrator.AddComponent<NarrationManager>();
        Set(manager, "panel", panel);
        Set(manager, "text", text);
        Set(manager, "header", Child(narrator, "Header").AddComponent<TextMeshProUGUI>());
        Set(manager, "interaction", Child(narrator, "Interaction"));
        Set(manager, "optionButtons", options);
        narrator.SetActive(true);
        Events.Subscribe<E_NarrationFinished>(narrator, () => finished++);
    }

    [Fact]
    public void NarrationsShowTheirLocalizedTextInTurnAndVanish()
    {
        PlayScene(Narrator);
        // Spanish is set before the first narration, so its term must be shown in Spanish.
        Core.Get<ILocalizationService>().CurrentLanguage = "es";

        // Two narrations are queued back to back. At 0.5s the first shows at full alpha with the
        // zone hidden. At 2.7s it has finished and the second shows. The second's stay time of 1
        // ends it by 4.3s, when the panel is transparent and the zone is visible again.
        Events.Trigger(new E_Narrate { text = new LocalizedString("narrations/foodspoiled") });
        Events.Trigger(new E_Narrate { text = "Zzz", overrideStayTime = 1 });
        Engine.Run(.5f);
        Assert.Equal("La pizza se echó a perder.", text.text);
        Assert.Equal(1f, panel.alpha);
        Assert.False(zone.Visible);
        Engine.Run(2.2f);
        Assert.Equal((1, "Zzz"), (finished, text.text));
        Engine.Run(1.6f);
        Assert.Equal((2, 0f), (finished, panel.alpha));
        Assert.True(zone.Visible);
    }

    [Fact]
    public void HintAreasNarrateOnlyWhenTheHeroIsLate()
    {
        PlayScene(Narrator);
        HintArea Hint(string term)
        {
            // Each area is kept inactive while its time limit and term are set, so they are in
            // place when it wakes.
            var area = new GameObject(term);
            area.SetActive(false);
            area.AddComponent<BoxCollider2D>();
            var hint = area.AddComponent<HintArea>();
            Set(hint, "maxTimeToDisplayHint", 1f);
            Set(hint, "startCountingAt", 1);
            Set(hint, "text", new LocalizedString(term));
            area.SetActive(true);
            return hint;
        }
        var reached = Hint("narrations/reached");
        var late = Hint("narrations/foodspoiled");

        Engine.Run(.5f);
        // The hero reaches the first area at 0.5s, under its 1-second limit, so it stays silent.
        // The second area is never reached and narrates by 1.1s. Both areas end deactivated, and
        // the text is English because no language was set.
        reached.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(.6f);

        Assert.False(reached.gameObject.activeSelf || late.gameObject.activeSelf);
        Assert.Equal("The pizza went bad.", text.text);
    }

    [Fact]
    public void NarrationOptionsLaunchAndTheChosenOneRuns()
    {
        PlayScene(Narrator);
        var chosen = new List<string>();
        var area = new GameObject("Crossroads");
        area.SetActive(false);
        area.AddComponent<BoxCollider2D>();
        var launcher = area.AddComponent<NarrationOptionLauncher>();
        var stay = new NarrationInteractionData { text = new LocalizedString("Stay") };
        var leave = new NarrationInteractionData { text = new LocalizedString("Leave") };
        leave.onChosen.AddListener(() => chosen.Add("Leave"));
        Set(launcher, "options", new[] { stay, leave });
        area.AddComponent<OptionNarrationArea>();
        area.SetActive(true);

        // Entering the area must, within 3s, deactivate it, show the panel and write each option's
        // term on its button.
        area.SendMessage("OnTriggerEnter2D", heroCollider);
        Engine.Run(3f);
        Assert.False(area.activeSelf);
        Assert.Equal(1f, panel.alpha);
        Assert.Equal("Leave", options[1].GetComponentInChildren<TextMeshProUGUI>().text);

        // Only Leave has a listener, so clicking the second button must run it once, finish the
        // narration, hide the panel and hide the buttons.
        options[1].onClick.Invoke();
        Engine.Run(.3f);
        Assert.Equal(new[] { "Leave" }, chosen);
        Assert.Equal((1, 0f), (finished, panel.alpha));
        Assert.False(options[0].gameObject.activeSelf);
    }

    [Fact]
    public void ATreasureTextShowsItsLocalizedMessageForItsTime()
    {
        PlayScene();
        var treasure = new GameObject("Treasure");
        treasure.SetActive(false);
        var treasurePanel = treasure.AddComponent<CanvasGroup>();
        var treasureText = treasure.AddComponent<TextMeshProUGUI>();
        var manager = treasure.AddComponent<TreasureTextManager>();
        Set(manager, "panel", treasurePanel);
        Set(manager, "text", treasureText);
        treasure.SetActive(true);
        var hidden = 0;

        // Shown by term for 1 second: visible in English at 0.5s, then hidden by 1.6s with the
        // callback run exactly once.
        TreasureTextManager.DisplayMessageByLocalizationKey("narrations/foodspoiled", 1, () => hidden++);
        Engine.Run(.5f);
        Assert.Equal(("The pizza went bad.", 1f), (treasureText.text, treasurePanel.alpha));
        Engine.Run(1.1f);
        Assert.Equal((0f, 1), (treasurePanel.alpha, hidden));
    }

    [Fact]
    public void TheNarrativeTestComponentNarratesItsTextAndLogsItsEnd()
    {
        PlayScene(Narrator);
        var tester = new GameObject("NarrativeTest").AddComponent<NarrativeTest>();
        tester.text = "Once upon a time";
        // One frame lets the new component start before it receives Test.
        Engine.Frame();

        tester.SendMessage("Test");
        Engine.Run(.5f);
        Assert.Equal("Once upon a time", text.text);
        Engine.Run(5f);
        // After 5.5s the narration has ended and its end is in the log.
        Assert.Contains("Narration finished", log);
    }
}
