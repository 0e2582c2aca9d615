/*
 * Payload with the exception, a raw message and a localization key.
 */
using System;

public struct E_StreamerModeError
{
    public Exception exception;
    public string nonLocalizedMessage;
    public string localizedMessageKey;
}
