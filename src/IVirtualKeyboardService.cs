/*
 * Opens a keyboard with starting text, a character limit and an optional string callback.
 */
using System;
using TMPro;

public interface IVirtualKeyboardService
{
    void Open(string defaultText = "", int characterLimit = 0, Action<string> onClosed=null);
}
