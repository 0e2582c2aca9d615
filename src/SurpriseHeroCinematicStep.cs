/*
 * Cinematic step that, once delay seconds have passed, turns the hero, shows the exclamation, hops
 * the hero up and back and forces the surprised animation. It ends after delay + duration +
 * timeToEndStep seconds, and EndStep hides the exclamation.
 */
using DG.Tweening;
using UnityEngine;

public class SurpriseHeroCinematicStep : CinematicStepBase
{
    public bool faceToRight;
    public float delay = 0.2f;
    public float duration = .5f;
    public float distance = 1.5f;
    public float timeToEndStep;

    private bool surprised;

    public override void UpdateStep(CinematicManager manager)
    {
        if (elapsedTime > delay && !surprised)
        {
            Hero.instance.FaceTo(faceToRight);
            Hero.instance.VisibleExclamation = true;
            // A relative Yoyo move with 2 loops rises by distance in half of duration and falls
            // back in the other half. A negative distance is clamped to 0.
            Hero.instance.transform
                .DOMoveY(Mathf.Max(0, distance), duration * 0.5f)
                .SetRelative()
                .SetLoops(2, LoopType.Yoyo)
                .SetEase(Ease.Linear);
            Hero.instance.character.ForceAnimation(AnimationStates.Surprised, duration);
            // This flag keeps the surprise from running more than once per step.
            surprised = true;
        }
    }

    public override void EndStep(CinematicManager manager)
    {
        Hero.instance.VisibleExclamation = false;
    }
	
    public override bool IsDone() => elapsedTime > duration + delay + timeToEndStep;
}
