/*
 * Payload with callbacks for when the enter transition starts and ends.
 */
using System;

public struct E_CameraTransitionEnter
{
    public Action OnTransitionEnterEnded;
    public Action OnTransitionEnterStarted;
}
