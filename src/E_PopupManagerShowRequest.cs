/*
 * Payload carrying a callback run when a popup show request is dispatched.
 */
using System;

public struct E_PopupManagerShowRequest
{
    public Action onDispached;
}
