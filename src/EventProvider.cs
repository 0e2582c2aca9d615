/*
 * Turns typed subscribe and trigger calls into untyped requests keyed by the event data's Type.
 * These requests are raised through two events for a listener to route. With no listener attached,
 * every call does nothing.
 */
using System;
using UnityEngine;

public class EventProvider : IEventService
{
    public event SuscribeRequest OnSubscribeRequest;
    public event TriggerRequest OnTriggerRequest;

    public void Subscribe<T>(GameObject subscriberObject, Action<T> action)
    {
        // The wrapper casts the untyped payload back to T before calling the typed action.
        OnSubscribeRequest?.Invoke(subscriberObject, typeof(T), (obj) => action((T)obj));
    }

    public void Subscribe<T>(GameObject subscriberObject, Action action)
    {
        Subscribe(subscriberObject, typeof(T), action);
    }

    public void Subscribe(GameObject subscriberObject, Type type, Action action)
    {
        OnSubscribeRequest?.Invoke(
            subscriberObject, type, (obj) => action()
        );
    }

    public void Trigger<T>() where T : new()
    {
        OnTriggerRequest?.Invoke(typeof(T), new T());
    }

    public void Trigger<T>(T eventData)
    {
        OnTriggerRequest?.Invoke(typeof(T), eventData);
    }

    /// <summary>
    /// Chain subscribes to T and, on each T, triggers a Q built by the converter.
    /// </summary>
    public void Chain<T, Q>(GameObject suscriberObject, Func<T, Q> Converter) where Q : new()
    {
        // With no converter, each T triggers a freshly constructed Q, which is why Q needs new().
        if(Converter == null)
            Subscribe<T>(suscriberObject, (obj) => Trigger(new Q()));
        else
            Subscribe<T>(suscriberObject, (obj) => Trigger(Converter(obj)));
    }
}
