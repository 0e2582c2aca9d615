/*
 * Payload with a move duration and a target rectangle for the credits.
 */
using UnityEngine;

public struct E_CameraPrepareForCredits
{
    public float timeToMove;
    public Rect target;
}
