/*
 * Broadcasts one E_ParticleFX event per listed particle type when a collider enters the area, with
 * play true. When a collider leaves, it sends the same events with play false.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticlesArea : TriggerArea
{
    #region Parameters
    public List<ParticlesType> particlesToActivate;

    private IEventService eventService;
    #endregion

    private void Awake()
    {
        eventService = Bridavia.Core.Get<IEventService>();
    }

    #region Trigger
    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        // No hero check, so any collider entering starts the listed particles.
        SendEvent(true);
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        SendEvent(false);
    }
    #endregion

    private void SendEvent(bool play)
    {
        // With InWater and SplashWater listed, each entry or exit sends two events in that order.
        foreach (ParticlesType type in particlesToActivate)
        {
            eventService.Trigger(new E_ParticleFX { type = type, play = play });
        }
    }
}
