using System;
using UnityEngine;

/// <summary>
/// Static facade over IEventService, which is resolved on every call.
/// </summary>
public static class Events
{
    static IEventService events => Bridavia.Core.Get<IEventService>();

    ///<summary>
    /// Subscribes to a message if an implicit call occurs, for example when sending a message with parameters
    ///</summary>
    public static void Subscribe<T>(GameObject subscriberObject, Action<T> action)
    {
        events.Subscribe(subscriberObject, action);
    }

    ///<summary>
    /// Subscribes to a message if an implicit call occurs, for example when sending a message without parameters
    ///</summary>
    public static void Subscribe<T>(GameObject subscriberObject, Action action)
    {
        // T cannot be inferred from a parameterless Action, so callers must name it, as in
        // Subscribe<E_OnJailOpened>(gameObject, handler).
        events.Subscribe<T>(subscriberObject, action);
    }

    ///<summary>
    /// Send a message without data to all the subscribers
    ///</summary>
    public static void Trigger<T>() where T : new()
    {
        // The new() constraint lets the service build an empty T to send.
        events.Trigger<T>();
    }

    ///<summary>
    /// Send a message with data to all the subscribers
    ///</summary>
    public static void Trigger<T>(T data)
    {
        events.Trigger<T>(data);
    }
}
