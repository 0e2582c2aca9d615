/*
 * Cinematic step that hands camera focus back to the hero. It tweens the second ProCamera2D
 * target's influence to zero and the hero target's influence to one over time seconds, then
 * removes that second target.
 */
using DG.Tweening;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class ReturnCameraToHeroCameraPoint : CinematicStepBase
{
    public float time = 1f;
    
    bool done;

    public override bool IsDone()
    {
        return done;
    }

    public override void RunStep(CinematicManager manager)
    {
        var sequence = DOTween.Sequence();
        
        var heroCameraTarget = ProCamera2D.Instance.GetCameraTarget(Hero.instance.transform);
        
        // Index 1 is taken as the extra target, so at least two targets must exist. With only the
        // hero, an error is logged and the step finishes at once.
        if (ProCamera2D.Instance.CameraTargets.Count > 1)
        {
            var currentTarget = ProCamera2D.Instance.CameraTargets[1];
            
            // All four tweens are joined, so they run together over the same time seconds.
            sequence
            .Append(DOTween.To(() => currentTarget.TargetInfluenceV, (x) => currentTarget.TargetInfluenceV = x, 0f, time))
            .Join(DOTween.To(() => currentTarget.TargetInfluenceH, (x) => currentTarget.TargetInfluenceH = x, 0f, time))
            .Join(DOTween.To(() => heroCameraTarget.TargetInfluenceV, (x) => heroCameraTarget.TargetInfluenceV = x, 1f, time))
            .Join(DOTween.To(() => heroCameraTarget.TargetInfluenceH, (x) => heroCameraTarget.TargetInfluenceH = x, 1f, time))
            .OnComplete(() =>
            {
                ProCamera2D.Instance.RemoveCameraTarget(currentTarget.TargetTransform);
                // done is set only here, so IsDone stays false for the whole tween.
                done = true;
            });
        }
        else
        {
            Debug.LogError("Camera targets doesnt have aditional targets apart hero");
            done = true;
        }

    }
}
