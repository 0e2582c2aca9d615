/*
 * Shifts the camera's focus from the hero to toPoint. toPoint is added as a ProCamera2D target,
 * and over time seconds its horizontal and vertical influence rises from 0 to 1 while the hero
 * target's falls to 0. All four tweens run together, and the step is done when the sequence
 * completes.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Linq;using Com.LuisPedroFonseca.ProCamera2D;using DG.Tweening;using UnityEngine;

public class HeroToTransforCameraPoint : CinematicStepBase {

    public Transform toPoint;
    public float time = 1;

    private bool done;

    public override bool IsDone() {
        return done;
    }

    public override void RunStep(CinematicManager manager) {
        Sequence sequence = DOTween.Sequence();
        
        var hero = ProCamera2D.Instance.GetCameraTarget(Hero.instance.transform);
        var target = ProCamera2D.Instance.AddCameraTarget(toPoint);
        // Starting at zero means the new target has no pull on the camera before the tweens begin.
        target.TargetInfluenceH = 0;
        target.TargetInfluenceV = 0;
        
        sequence.Append(DOTween.To(() => target.TargetInfluenceV, x => target.TargetInfluenceV = x, 1, time));
        sequence.Join(DOTween.To(() => target.TargetInfluenceH, x => target.TargetInfluenceH = x, 1, time));
        
        sequence.Join(DOTween.To(() => hero.TargetInfluenceV, x => hero.TargetInfluenceV = x, 0, time));
        sequence.Join(DOTween.To(() => hero.TargetInfluenceH, x => hero.TargetInfluenceH = x, 0, time));
        
        sequence.OnComplete(delegate {done = true;});
    }
}
