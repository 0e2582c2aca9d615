using System.IO;
using Bridavia;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Xunit;

public class SaveIconTests : TestGame
{
    [Fact]
    public void PersistingWithTheOverlayShowsTheSaveIconWhileItSaves()
    {
        var root = Menus.Root("SaveIcon");
        var icon = root.AddComponent<SaveInProgressController>();
        var canvas = root.AddComponent<CanvasGroup>();
        var fade = root.AddComponent<DOTweenAnimation>();
        var animator = Menus.Add<Animator>(root, "Minion");
        root.SetActive(true);
        Engine.Frame();
        string path = Path.Combine(dataPath, "Overlay.sav");
        var database = new BinaryFileDatabase(path, usesOverlay: true);
        database.Set("gems", 3);

        database.Persist();
        Engine.Frame();
        Assert.True(fade.Playing && !fade.PlayedBackwards);
        Assert.Equal("MinionEatingPizza", animator.CurrentState);
        Assert.Equal(3, Value(new BinaryFileDatabase(path).Load("gems", 0)));
        Engine.Run(3.1f);
        Assert.True(fade.PlayedBackwards);
    }
}

public class PauseInfoTests : GameplayTest
{
    [Fact]
    public void ThePauseInfoShowsTheEndingsCountAndThePlayTimeWithTheCurrentRun()
    {
        var progression = Core.Get<IProgressionService>();
        progression.UnlockEnding(EndingTypes.PickupAnvil);
        progression.UnlockEnding(EndingTypes.HugBoulder);
        progression.AddTimePlaying(100f);
        PlayGameplay();
        Engine.Run(2f);
        var root = Menus.Root("Pause");
        var info = root.AddComponent<PauseProgressionInfoController>();
        Ui.Set(info, "endingsUnlocked", Menus.Text(root, "Endings"));
        Ui.Set(info, "timePlaying", Menus.Text(root, "Time"));
        root.SetActive(true);

        info.Refresh();
        Assert.Equal("2/100", root.transform.Find("Endings").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("000:01:42", root.transform.Find("Time").GetComponent<TextMeshProUGUI>().text);
    }
}
