using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the gameplay scene of the current scene family in the background. Once it is ready and
/// baseDelay seconds have passed, onComplete fires and, with changeSceneWhenLoaded, the scene is
/// shown; otherwise the caller shows it with ShowScene.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public bool startOnAwake;
    public bool changeSceneWhenLoaded = true;
    public float baseDelay;

    public event Action onComplete;

    private SceneAsyncLoader loader;

    private void Awake()
    {
        if (startOnAwake)
            StartLoading();
    }

    public void StartLoading()
    {
        loader = Bridavia.Core.Get<ISceneService>().GetAsyncLoader(SceneTypes.Gameplay);
        loader.Start();
        StartCoroutine(WaitForLoad());
    }

    private IEnumerator WaitForLoad()
    {
        yield return new WaitForSeconds(baseDelay);
        while (!loader.ReadyToActivate)
            yield return null;

        onComplete?.Invoke();
        if (changeSceneWhenLoaded)
            ShowScene();
    }

    public void ShowScene()
    {
        loader.Show();
    }
}
