using System;

/// <summary>
/// Static access to UnityService frame and lifecycle events for classes that are not
/// MonoBehaviours.
/// </summary>
public static class UnityUtils
{
    /// <summary>
    /// Called once per frame. Does not respond to Time.timeScale.
    /// </summary>
    public static event Action Update
    {
        add
        {
            Service.Update += value;
        }
        remove
        {
            // Removal must pass the same delegate instance that was added, or nothing is removed.
            Service.Update -= value;
        }
    }

    /// <summary>
    /// OnApplicationFocus(false) when the application becomes inactive.
    /// OnApplicationFocus(true) when the application becomes active.
    /// OnApplicationFocus Returns a boolean with the focus result
    /// </summary>
    public static event Action<bool> OnApplicationFocus
    {
        add
        {
            Service.OnApplicationFocus += value;
        }
        remove
        {
            Service.OnApplicationFocus -= value;
        }
    }

    /// <summary>
    ///   <para>This function is called every fixed framerate frame, if the MonoBehaviour is enabled.</para>
    /// </summary>
    public static event Action FixedUpdate
    {
        add
        {
            Service.FixedUpdate += value;
        }
        remove
        {
            Service.FixedUpdate -= value;
        }
    }

    /// <summary>
    /// This function is called every time an object is about to be released as part of the resource cleanup routine that occurs prior to a new level being loaded.
    /// </summary>
    public static event Action OnDestroy
    {
        add
        {
            Service.OnDestroy += value;
        }
        remove
        {
            Service.OnDestroy -= value;
        }
    }


    /// <summary>
    /// Resolved on every add and remove, so UnityService must be registered in Bridavia.Core before the
    /// first subscription.
    /// </summary>
    private static UnityService Service => Bridavia.Core.Get<UnityService>();
}
