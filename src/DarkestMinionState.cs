using System;
using Bridavia;
using UnityEngine;

/// <summary>
/// A state of the darkest minion: entering it plays its animation trigger, and after its time the
/// minion is told the state is over. Plain states (initial animation, rest, hurt) are this class
/// with their value set; the attacks and death add their own moves.
/// </summary>
[Serializable]
public class DarkestMinionState : IDarkestMinionState
{
    public DarkestMinionStates state;
    public float time = 1f;
    public string animationTrigger;

    protected DarkestMinion minion;
    private float enterTime;

    public virtual DarkestMinionStates GetState() => state;

    public void RegisterState(StateMachine<DarkestMinionStates> stateMachine, DarkestMinion darkestMinion)
    {
        minion = darkestMinion;
        stateMachine.AddState(GetState(), () =>
        {
            enterTime = Time.time;
            if (!string.IsNullOrEmpty(animationTrigger))
            {
                minion.Animator?.SetTrigger(animationTrigger);
            }
            Enter();
        }, () =>
        {
            if (Time.time - enterTime >= time)
            {
                minion.OnStateEnded(GetState());
            }
        });
    }

    protected virtual void Enter() { }

    public virtual void DrawGizmo(Transform transform) { }
}
