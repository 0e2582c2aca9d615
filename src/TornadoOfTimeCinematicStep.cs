/*
 * Cinematic step that hides the hero and requests a tornado at the hero's position. When the
 * tornado reaches that point, its callback shows the hero again, deactivates the current pedestal
 * and marks the step done.
 */
using System;
using UnityEngine;

public class TornadoOfTimeCinematicStep : CinematicStepBase
{
    bool completed;

    public override bool IsDone() => completed;

    public override void RunStep(CinematicManager manager)
    {
        IEventService events = Bridavia.Core.Get<IEventService>();

        Hero.instance.Visible = false;

        events.Trigger(new E_ActivateTornado()
        {
            point = Hero.instance.transform.position,
            tornadoOnPointAction = () =>
            {
                Hero.instance.Visible = true;
                events.Trigger(new E_DeactivateCurrentPedestal());
                completed = true;
            }
        });
    }
}
