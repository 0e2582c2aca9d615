using System.Linq;
using Bridavia;
using Proto.Services;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PrototypeTests : TestGame
{
    ISceneService Scenes => Core.Get<ISceneService>();
    IPrototypeService Prototype => Core.Get<IPrototypeService>();
    IProgressionService Progression => Core.Get<IProgressionService>();

    static string Shown => SceneManager.GetActiveScene().name;

    void PressPause()
    {
        ReInput.controllers.Keyboard.Press(KeyCode.Escape);
        Engine.Frame();
        ReInput.controllers.Keyboard.Release(KeyCode.Escape);
        Engine.Frame();
    }

    [Fact]
    public void TheGalleryEntersThePrototypeWhichPausesResetsAndShutsDown()
    {
        PlayerPrefs.SetInt("Anvil", 1);
        PlayerPrefs.SetInt("Treasure", 1);
        Scenes.GoToGallery(false);
        Engine.Frame();
        new GameObject("PlayProto").AddComponent<PlayProtoButton>().PlayProto();
        Engine.Frame();
        Assert.Equal("ProtoLoading", Shown);
        Assert.False(Prototype.Loaded);

        var loading = Menus.Root("Loading");
        loading.AddComponent<LoadingScreen>();
        loading.AddComponent<ProtoLoadingDirector>().image = loading.AddComponent<Image>();
        loading.SetActive(true);
        Engine.Run(1f);
        Assert.Equal("ProtoGameplay", Shown);
        Assert.True(Prototype.Loaded);
        Assert.Equal(new[] { Proto.EndingTypes.Anvil, Proto.EndingTypes.Treasure }, Progression.UnlockedProtoEndings);
        Assert.False(PlayerPrefs.HasKey("Anvil"));

        var pause = Object.FindObjectOfType<Proto.PauseController>();
        var structure = pause.transform.Find("Structure").gameObject;
        PressPause();
        Assert.True(pause.Paused && structure.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        PressPause();
        Engine.Run(.2f);
        Assert.False(pause.Paused || structure.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Prototype.DisplayPause();
        Ui.Click(structure.transform.Find("Popup/Reset").GetComponent<Button>());
        Engine.Frame();
        Assert.Equal("ProtoTitle", Shown);
        Assert.False(pause.Paused);

        Prototype.Shutdown();
        Engine.Frame();
        Assert.Equal("Galery", Shown);
        Assert.False(Prototype.Loaded || pause.gameObject.activeSelf);
        Prototype.Reset();
        Engine.Frame();
        Assert.Equal("Galery", Shown);
    }
}
