/*
 * Cinematic step that invokes the UnityEvent set in the inspector and finishes at once.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventCinematicStep : CinematicStepBase
{
    [SerializeField] UnityEvent events;

    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        events.Invoke();
    }
}
