/*
 * Payload with an exit-transition end callback and a blocked flag.
 */
using System;

public struct E_CameraTransitionExit
{
    public Action OnTransitionExitEnded;
    public bool blocked;
}
