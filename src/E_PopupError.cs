/*
 * Carries a plain error popup's text, whether its button shows, and the callback run on close.
 */
using System;

public struct E_PopupError : IPopupEvent
{
    public string message;
    public Action onButtonPressed;
    public bool displayButton;
    public Action OnClose { get { return onButtonPressed; } }
}
