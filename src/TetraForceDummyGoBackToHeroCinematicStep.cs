/*
 * Cinematic step that drops the tetra-force dummy back to the hero's height with an InBack ease,
 * then hides the dummy and finishes.
 */
using DG.Tweening;
using UnityEngine;

public class TetraForceDummyGoBackToHeroCinematicStep : CinematicStepBase
{
    [SerializeField] private GameObject tetraForceDummy;

    [SerializeField] private float animationTime = 0.5f;
    
    private bool done;
    
    public override bool IsDone()
    {
        return done;
    }

    public override void RunStep(CinematicManager manager)
    {
        TriggerGoBack(tetraForceDummy.transform, animationTime)
            .OnComplete(() =>
            {
                tetraForceDummy.SetActive(false);
                done = true;
            });
    }

    /// <summary>
    /// Only the y axis moves. The hero's y is read when the tween is created, so later hero
    /// movement is not followed.
    /// </summary>
    public static Tweener TriggerGoBack(Transform transform, float animationTime)
    {
        return transform
            .DOMoveY(Hero.instance.transform.position.y, animationTime)
            .SetEase(Ease.InBack);
    }
}
