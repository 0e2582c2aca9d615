/*
 * Contract for popups that expose a callback for when they close.
 */
using System;

public interface IPopupEvent
{
    Action OnClose { get; }
}
