/*
 * Contract for one state of the darkest minion's state machine: the state registers itself with
 * the machine, reports its state value and draws gizmos.
 */
using UnityEngine;
using Transform = UnityEngine.Transform;

public interface IDarkestMinionState
{
    void DrawGizmo( Transform transform );
    void RegisterState( Bridavia.StateMachine< DarkestMinionStates > stateMachine, DarkestMinion darkestMinion );
    DarkestMinionStates GetState();
}
