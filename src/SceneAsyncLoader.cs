using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene in the background and holds it until Show activates it.
/// </summary>
public class SceneAsyncLoader
{
    public event Action onSceneActivated;

    private readonly string assetName;
    private AsyncOperation operation;

    public SceneAsyncLoader(string assetName)
    {
        this.assetName = assetName;
    }

    /// <summary>
    /// True once the load only waits for its activation.
    /// </summary>
    public bool ReadyToActivate => operation != null && operation.progress >= 0.9f;

    public void Start()
    {
        operation = SceneManager.LoadSceneAsync(assetName);
        operation.allowSceneActivation = false;
        operation.completed += (_) => onSceneActivated?.Invoke();
    }

    public void Show()
    {
        operation.allowSceneActivation = true;
    }
}
