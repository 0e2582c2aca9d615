/*
 * Payload carrying a callback to run once the popup manager has hidden.
 */
using System;

public struct E_PopupManagerHide
{
    public Action onHidden;
}
