using System;

/// <summary>
/// The minion's hit boxes stop hurting and its death cinematic plays.
/// </summary>
[Serializable]
public class DarkestMinionDiedState : DarkestMinionState
{
    public override DarkestMinionStates GetState() => DarkestMinionStates.Died;

    protected override void Enter()
    {
        foreach (DarkestMinionHitBox hitBox in minion.GetComponentsInChildren<DarkestMinionHitBox>())
        {
            hitBox.gameObject.SetActive(false);
        }
        if (minion.deathCinematic != null)
        {
            minion.deathCinematic.Play();
        }
    }
}
