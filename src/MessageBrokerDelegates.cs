/*
 * Delegates for subscribing an object to a message type and triggering one.
 */
using System;
using UnityEngine;

public delegate void SuscribeRequest(GameObject suscriberObject, Type messageType, Action<object> action);

public delegate void TriggerRequest(Type messageType, object eventData);
