/*
 * Cinematic step that plays the hero's tetra-gem pickup animation, raises the tetra-force dummy to
 * the wall emblem, and then sends every gem dummy to its collect position. RunStep only starts a
 * coroutine on the manager. IsDone stays false until that coroutine sets done after
 * tetraGemsAnimationTime, with an optional camera shake just before.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

[System.Serializable]
public class PutTetraGemInEmblemCinematicStep : CinematicStepBase
{
    /// <summary>
    /// Any value not above zero, such as the default -1, falls back to tetraGemsAnimationTime for
    /// the hero animation length.
    /// </summary>
    [SerializeField] private float overridePickupTime = -1f;
    [SerializeField] private float tetraGemsAnimationTime = 2f;
    [SerializeField] private float gemsDelayBeforeGoingUp = 1f;
    [SerializeField] private float gemsAheadAnimationTime = 1f;

    [SerializeField] private GameObject tetraForceDummy;
    [SerializeField] private Transform tetraForceWallEmblem;
    [SerializeField] private TetraGemAnimation[] tetragemDummies;
    [SerializeField] private ShakePreset gemsInPlaceShakePreset;

    private bool done;
    public override bool IsDone() => done;

    public override void RunStep(CinematicManager manager)
    {
        manager.StartCoroutine(RunStepCoroutine(manager));
    }

    private IEnumerator RunStepCoroutine(CinematicManager manager)
    {
        var heroTime = overridePickupTime > 0 ? overridePickupTime : tetraGemsAnimationTime;
        Hero.instance.character.ForceAnimation(AnimationStates.TetraGemPickup, heroTime);

        tetraForceDummy.SetActive(true);
        
        // With the defaults, the dummy waits 1 second and rises for 1 second, so the gems start
        // moving at about 2 seconds, the same moment the coroutine wakes.
        tetraForceDummy.transform
            .DOMoveY(tetraForceWallEmblem.position.y, gemsAheadAnimationTime)
            .SetDelay(gemsDelayBeforeGoingUp)
            .OnComplete(() =>
            {
                foreach (var gem in tetragemDummies)
                {
                    gem.MoveToCollectPosition();
                }
            });

        // The wait is measured from the step start, not from the tween, so lengthening the delay
        // or rise time does not delay done.
        yield return new WaitForSeconds(tetraGemsAnimationTime);

        // Shake camera when force goes into wall
        if (gemsInPlaceShakePreset != null)
        {
            var events = Bridavia.Core.Get<IEventService>();
            events.Trigger(new E_CameraShake { shakePreset = gemsInPlaceShakePreset });
        }
        
        done = true;
    }
}
