/*
 * Carries a retry popup's text, countdown length and the timeout callback that doubles as its
 * close action.
 */
using System;

public struct E_PopupErrorRetry : IPopupEvent
{
    public string message;
    public float time;
    public Action onTimeout;
    public Action OnClose { get { return onTimeout; } }
}
