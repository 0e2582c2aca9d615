/*
 * Drives the prototype loading screen. It sets the scene family to Prototype and starts loading by
 * hand. When loading completes, it fades the image to opaque black and then shows the scene. On
 * start it also moves prototype endings saved in PlayerPrefs into the progression service,
 * persists the database and clears those PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LoadingScreen))]
public class ProtoLoadingDirector : MonoBehaviour
{
    public float fadeTime = 0.2f;

    private LoadingScreen loadingScreen;

    public Image image;

    private void Awake()
    {
        loadingScreen = GetComponent<LoadingScreen>();
    }

    void Start()
    {
        Bridavia.Core.Get<ISceneService>().SceneFamily = SceneFamilies.Prototype;
        // Color.clear is transparent black, so the later fade to alpha 1 ends on black.
        image.color = Color.clear;
        // Loading starts here rather than on Awake, and the scene change waits for the fade
        // instead of happening as soon as loading finishes.
        loadingScreen.startOnAwake = false;
        loadingScreen.changeSceneWhenLoaded = false;
        loadingScreen.StartLoading();
        loadingScreen.onComplete += FadeToBlack;

        PortEndingsFromPlayerPrefs();
    }

    private static void PortEndingsFromPlayerPrefs()
    {
        var list = ProgressionUtils.ProtoPlayerPrefsSaveToList();
        if (list.Count > 0)
        {
            var progressionService = Bridavia.Core.Get<IProgressionService>();
            foreach (var ending in list)
            {
                progressionService.UnlockProtoEnding(ending);
            }

            // The database is persisted before PlayerPrefs are cleared, so the endings are saved
            // before their old copies are removed.
            Bridavia.Core.Get<IDataBase>().Persist();

            ProgressionUtils.ClearProtoEndingsPlayerPrefs();
        }
    }

    private void FadeToBlack()
    {
        image.DOFade(1.0f, fadeTime).OnComplete(loadingScreen.ShowScene);
    }
}
