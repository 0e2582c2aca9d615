using System;
using UnityEngine;

/// <summary>
/// Plain C# service that relays Unity callbacks from a hidden handler object to C# events.
/// </summary>
public class UnityService
{
    /// <summary>
    /// OnApplicationFocus(false) when the application becomes inactive.
    /// OnApplicationFocus(true) when the application becomes active.
    /// OnApplicationFocus Returns a boolean with the focus result
    /// </summary>
    public event Action<bool> OnApplicationFocus;

    /// <summary>
    ///   <para>This function is called every fixed framerate frame, if the MonoBehaviour is enabled.</para>
    /// </summary>
    public event Action FixedUpdate;

    /// <summary>
    /// This function is called every time an object is about to be released as part of the resource cleanup routine that occurs prior to a new level being loaded.
    /// </summary>
    public event Action OnDestroy;

    /// <summary>
    /// Called once per frame. Does not respond to Time.timeScale.
    /// </summary>
    public event Action Update;

    /// <summary>
    /// Each construction creates another handler, and every handler forwards to the instance
    /// Bridavia.Core returns.
    /// </summary>
    public UnityService()
    {
        var instance = new GameObject("UnityServiceHandler");
        instance.AddComponent<UnityServiceMonoBehaviour>();

        // Keeps the handler, and so these events, alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(instance);
    }

    public void TriggerOnApplicationFocus(bool focus)
    {
        // Triggering with no subscribers does nothing.
        OnApplicationFocus?.Invoke(focus);
    }
    public void TriggerFixedUpdate()
    {
        FixedUpdate?.Invoke();
    }

    public void TriggerUpdate()
    {
        Update?.Invoke();
    }

    public void TriggerOnDestroy()
    {
        OnDestroy?.Invoke();
    }
}
