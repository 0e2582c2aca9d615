using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Listens to an IEventService's requests: keeps each subscription with its GameObject and
/// delivers a triggered event to every subscriber of its type, in subscription order. Entries
/// whose GameObject has been destroyed are dropped and never called again.
/// </summary>
public class MessageBroker
{
    private readonly Dictionary<Type, List<EventListener<object>>> listeners = new Dictionary<Type, List<EventListener<object>>>();

    public MessageBroker(IEventService events)
    {
        events.OnSubscribeRequest += Subscribe;
        events.OnTriggerRequest += Trigger;
    }

    private void Subscribe(GameObject subscriberObject, Type messageType, Action<object> action)
    {
        if (!listeners.TryGetValue(messageType, out var list))
        {
            list = new List<EventListener<object>>();
            listeners.Add(messageType, list);
        }
        list.Add(new EventListener<object> { target = subscriberObject, callback = action });
    }

    private void Trigger(Type messageType, object eventData)
    {
        if (!listeners.TryGetValue(messageType, out var list))
            return;

        list.RemoveAll(IsDestroyed);
        // A copy, so subscriptions made while delivering wait for the next trigger.
        foreach (var listener in list.ToArray())
        {
            if (!IsDestroyed(listener))
                listener.callback(eventData);
        }
    }

    /// <summary>
    /// A subscription made without a GameObject lives as long as the broker.
    /// </summary>
    private static bool IsDestroyed(EventListener<object> listener)
    {
        return !ReferenceEquals(listener.target, null) && listener.target == null;
    }
}
