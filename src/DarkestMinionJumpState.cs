using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Jumps onto the hero's place, as high as jumpHeight, in the state's time.
/// </summary>
[Serializable]
public class DarkestMinionJumpState : DarkestMinionState
{
    public float jumpHeight = 3f;

    public override DarkestMinionStates GetState() => DarkestMinionStates.Jump;

    protected override void Enter()
    {
        Vector3 landing = new Vector3(Hero.instance.transform.position.x, minion.transform.position.y, minion.transform.position.z);
        minion.transform.DOJump(landing, jumpHeight, 1, time);
    }

    public override void DrawGizmo(Transform transform)
    {
        Gizmos.DrawLine(transform.position, transform.position + Vector3.up * jumpHeight);
    }
}
