/*
 * Cinematic step that clears every ProCamera2D target and adds the hero back as the only target,
 * with full horizontal and vertical influence.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class SetHeroCameraTargetCinematicStep : CinematicStepBase
{
    public override bool IsDone() => true;

    public override void RunStep(CinematicManager manager)
    {
        ProCamera2D.Instance.CameraTargets.Clear();
        ProCamera2D.Instance.AddCameraTarget(Hero.instance.transform, 1f, 1f);
    }
}
