/*
 * Backend choices, and the delegate for connection errors with a retry flag.
 */
using System;

public enum BackEndType
{
    Dummy,
    Simulated,
    PlayfabAndroid
}

public delegate void BackendConnectionErrorDelegate(Exception e, bool shouldRetry);
