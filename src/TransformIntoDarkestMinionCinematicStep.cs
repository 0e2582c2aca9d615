/*
 * Cinematic step that plays the DarkestMinion's initial boss animation. Once the animation is
 * done, it switches the minion to attack mode and finishes.
 */
using System;

public class TransformIntoDarkestMinionCinematicStep : CinematicStepBase
{
    private bool done;

    public override bool IsDone() => done;

    public override void RunStep(CinematicManager manager)
    {
        DarkestMinion.instance.InitialBossAnimation().Done(() =>
        {
            DarkestMinion.instance.SetToAttackMode();
            done = true;
        });
    }
}
