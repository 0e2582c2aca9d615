/*
 * Checks CameraEndingPath, a camera tour through narrated shots that ends by launching the ending
 * on the same object. Panel adds a CanvasGroup and a TextMeshPro child to an inactive object,
 * attaches the manager and assigns both through Set before activating it. It uses the field name
 * title for EndGameTitleManager and text for the other managers. The first test runs the path from
 * inside a cinematic and follows its shots by elapsed time; the second runs it directly with the
 * ending disabled.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class EndingPathTests : CameraSceneTest
{
    static T Panel<T>(string name, out CanvasGroup panel, out TextMeshProUGUI text) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.SetActive(false);
        panel = go.AddComponent<CanvasGroup>();
        text = Child(go, "Text").AddComponent<TextMeshProUGUI>();
        var manager = go.AddComponent<T>();
        Set(manager, "panel", panel);
        Set(manager, typeof(T) == typeof(EndGameTitleManager) ? "title" : "text", text);
        go.SetActive(true);
        return manager;
    }

    [Fact]
    public void TheFinalEndingPathNarratesItsShotsAndTitleThenLaunchesTheEnding()
    {
        PlayScene();
        new GameObject("Ambient").AddComponent<AmbientManager>();
        var sky = new GameObject("Sky");
        sky.SetActive(false);
        // The dark background controller gets its SpriteRenderer before activation; the first shot
        // asks for the dark background.
        Set(sky.AddComponent<DarkBgController>(), "darkBackground", sky.AddComponent<SpriteRenderer>());
        sky.SetActive(true);
        Panel<EndGameNarrativeManager>("Narrative", out _, out var narration);
        Panel<EndGameTitleManager>("Title", out var titlePanel, out var title);
        var start = new GameObject("Start");
        var castle = new GameObject("Castle");
        castle.transform.position = new Vector3(30, 4);

        var end = new GameObject("Ending");
        end.SetActive(false);
        end.AddComponent<EndLauncher>().ending = EndingTypes.UltimateEnding;
        end.AddComponent<AudioSource>().clip = new AudioClip { name = "Finale" };
        var path = end.AddComponent<CameraEndingPath>();
        path.letterboxAmount = new Vector2(0, .2f);
        path.firstGameobjectActive = new GameObject("Stage");
        path.firstGameobjectActive.SetActive(false);
        // Two shots: the start, with one narration and a 1 s title card, then the castle at x = 30
        // with two narrations.
        path.endingSequenceSteps = new List<EndingSequenceStep>
        {
            new EndingSequenceStep { seqTarget = start.transform, narrations = new[] { new LocalizedString("Once") }, setDarkBg = true,
                useNarrativeMessage = true, narrativeTime = 1, narrativeMessage = new LocalizedString("THE END?") },
            new EndingSequenceStep { seqTarget = castle.transform, narrations = new[] { new LocalizedString("Alive"), new LocalizedString("Gone") } },
        };
        end.SetActive(true);
        var picker = end.AddComponent<EndNarrativePicker>();
        Set(picker, "cameraEndingPath", path);
        picker.OnKillPrincess();
        var run = new UnityEvent();
        run.AddListener(path.Run);
        // The end step hands the cinematic to the path, then the event step calls path.Run. With
        // restoreLetterbox off, the test expects the letterbox to stay at the path's 0.2.
        var cinematic = Cinematic(new EndCinematicStep { cameraEndingPath = path }, Step<UnityEventCinematicStep>(("events", run)));
        cinematic.restoreLetterbox = false;
        cinematic.Play();

        // At 0.5 s the first narration shows, the stage object is active, the finale audio plays
        // and pause is blocked.
        Engine.Run(.5f);
        Assert.Equal("Once", narration.text);
        Assert.True(path.firstGameobjectActive.activeSelf && end.GetComponent<AudioSource>().isPlaying);
        Assert.True(GameplayDirector.instance.PauseBlocked);
        Assert.Equal(.2f, letterbox.Amount, 3);
        // At 1.8 s the title card reads THE END? and its panel is fading in.
        Engine.Run(1.3f);
        Assert.Equal("THE END?", title.text);
        Assert.True(titlePanel.alpha > 0);
        // At 3.0 s the camera is at x = 30 on the castle, showing the second narration, and no
        // ending has launched yet.
        Engine.Run(1.2f);
        Assert.Equal("Gone", narration.text);
        Assert.True(castle.activeSelf);
        Assert.Equal(30f, proCamera.transform.position.x);
        Assert.Empty(endings);
        // At 4.3 s the ultimate ending has launched once, the path is complete and the castle
        // target is deactivated.
        Engine.Run(1.3f);
        Assert.Equal(new[] { EndingTypes.UltimateEnding }, endings);
        Assert.True(path.Complete);
        Assert.False(castle.activeSelf);
    }

    [Fact]
    public void ATitleCardShorterThanTheFadeLeavesTheCameraOn()
    {
        PlayScene();
        var sky = new GameObject("Sky");
        sky.SetActive(false);
        Set(sky.AddComponent<DarkBgController>(), "darkBackground", sky.AddComponent<SpriteRenderer>());
        sky.SetActive(true);
        Panel<EndGameNarrativeManager>("Narrative", out _, out _);
        Panel<EndGameTitleManager>("Title", out _, out _);
        var end = new GameObject("Ending");
        end.SetActive(false);
        end.AddComponent<EndLauncher>().ending = EndingTypes.UltimateEnding;
        end.AddComponent<AudioSource>();
        var path = end.AddComponent<CameraEndingPath>();
        path.endingSequenceSteps = new List<EndingSequenceStep>
        {
            new EndingSequenceStep { seqTarget = new GameObject("Start").transform, narrations = new[] { new LocalizedString("Once") },
                useNarrativeMessage = true, narrativeTime = .2f, narrativeMessage = new LocalizedString("THE END?") },
        };
        end.SetActive(true);
        // This run has the ending disabled, so no exit transition of its own follows the path.
        GameplayDirector.instance.disabledEndings.Add(EndingTypes.UltimateEnding);

        // With a 0.2 s title card, 1.7 s is enough for the path to complete, and the camera object
        // is expected to stay active.
        path.Run();
        Engine.Run(1.7f);

        Assert.True(path.Complete);
        Assert.True(proCamera.gameObject.activeSelf);
    }
}
