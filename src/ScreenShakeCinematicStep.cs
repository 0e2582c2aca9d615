/*
 * Cinematic step that raises E_CameraShake with its preset and finishes when E_CameraShakeComplete
 * arrives. The listener is tied to the manager's GameObject.
 */
using DG.Tweening;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class ScreenShakeCinematicStep : CinematicStepBase
{
    public ShakePreset shakePreset;
    
    bool shakeEnded;

    public override bool IsDone()
    {
        return shakeEnded;
    }

    public override void RunStep(CinematicManager manager)
    {
        IEventService events = Bridavia.Core.Get<IEventService>();

        // Subscribe to shake callback
        events.Subscribe<E_CameraShakeComplete>(manager.gameObject, OnShakeEnded);
        
        events.Trigger(new E_CameraShake { shakePreset = shakePreset });
    }

    /// <summary>
    /// Any completion event counts, whichever shake it came from.
    /// </summary>
    private void OnShakeEnded(E_CameraShakeComplete e)
    {
        shakeEnded = true;
    }
}
