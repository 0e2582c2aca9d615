/*
 * Payload holding a world point plus callbacks for the point and the end.
 */
using System;
using UnityEngine;

public struct E_ActivateTornado
{
    public Vector3 point;
    public Action tornadoOnPointAction, tornadoEndedAction;
}
