using System.IO;
using Bridavia;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Xunit;

public class SaveIconTests : TestGame
{
    [Fact]
    public void ASceneChangeShowsTheSaveIconAndWritesTheSaveThatARestartReads()
    {
        Core.Get<IDataBase>().Set("gems", 3);

        Core.Get<ISceneService>().GoToGameplay();
        var icon = Object.FindObjectOfType<SaveInProgressController>();
        var fade = icon.GetComponent<DOTweenAnimation>();
        Assert.True(fade.Playing && !fade.PlayedBackwards);
        Assert.Equal("MinionEatingPizza", icon.GetComponentInChildren<Animator>().CurrentState);
        Assert.True(new FileInfo(Path.Combine(dataPath, "Save.sav")).Length > 0);
        Engine.Run(3.1f);
        Assert.True(fade.PlayedBackwards);
        Boot();
        Assert.Equal(3, Value(Core.Get<IDataBase>().Load("gems", 0)));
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
