using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Dashes along the ground to where the hero stands, in the state's time.
/// </summary>
[Serializable]
public class DarkestMinionDashState : DarkestMinionState
{
    public override DarkestMinionStates GetState() => DarkestMinionStates.Dash;

    protected override void Enter()
    {
        minion.transform.DOMoveX(Hero.instance.transform.position.x, time).SetEase(Ease.InQuad);
    }
}
