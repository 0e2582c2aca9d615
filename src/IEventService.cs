/*
 * Event bus contract: subscribers register per game object by event type, with or without the
 * event data. Trigger takes either given data or none, and the no-data form needs T to have a
 * parameterless constructor. Chain converts one event type into another for a subscriber, and two
 * events expose subscribe and trigger requests.
 */
using System;
using UnityEngine;

public interface IEventService
{
    event SuscribeRequest OnSubscribeRequest;
    event TriggerRequest OnTriggerRequest;

    void Subscribe<T>(GameObject subscriberObject, Action<T> action);
    void Subscribe<T>(GameObject subscriberObject, Action action);
    void Subscribe(GameObject gameObject, Type type, Action action);

    void Trigger<T>() where T : new();
    void Trigger<T>(T eventData);
    void Chain<T, Q>( GameObject suscriberObject, Func<T, Q> Converter ) where Q : new();
}
