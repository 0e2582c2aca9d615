/*
 * Contract wrapping one event, which can be triggered or subscribed to with a method on behalf of
 * a game object.
 */
using System;

public interface IEventWraper
{
    void TriggerEvent();
	void Suscribe( UnityEngine.GameObject gameObject, Action method );
}
