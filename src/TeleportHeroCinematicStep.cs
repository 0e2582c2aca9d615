/*
 * Cinematic step that moves the hero instantly to the destination's world position and finishes at
 * once.
 */
using System;
using UnityEngine;

[Serializable]
public class TeleportHeroCinematicStep : CinematicStepBase
{
    [SerializeField] private Transform destination;
    
    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
         Hero.instance.transform.position = destination.position;
    }
}
