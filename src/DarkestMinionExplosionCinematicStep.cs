/*
 * Plays the minion's death as one DOTween sequence. It runs the corpse shake-and-explode tween,
 * then a callback that resets the model's scale, hides it and raises a camera shake event with the
 * configured preset. ShowDarkstone and PlaceDarkStoneOnMiddlePoint are given the same sequence,
 * with the configured pause between them. The step reports done when the whole sequence completes.
 */
using Bridavia;    using Com.LuisPedroFonseca.ProCamera2D;    using DG.Tweening;    using UnityEngine;

[System.Serializable]
public class DarkestMinionExplosionCinematicStep : CinematicStepBase {

    [SerializeField]
    private ShakePreset shake;
    [SerializeField]
    private DarkestMinionAnimations animations;
    [SerializeField]
    private AudioSource explosionSound;
    [SerializeField]
    private float delayBeforePutInCenter;
    [SerializeField]
    private float putInCenterTime;
    [SerializeField]
    private ParticleSystem particles;

    private bool done;

    public override bool IsDone() {
        return done;
    }

    public override void RunStep(CinematicManager manager) {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(animations.ShakeCorpseAndExplode(3));
        sequence.AppendCallback(delegate

        {
            animations.transform.localScale = Vector3.one;
            animations.SetVisible(false);

            Core.Get<IEventService>().Trigger(new E_CameraShake {
                shakePreset = shake
            });
        });
        animations.ShowDarkstone(sequence, true);

        sequence.AppendInterval(delayBeforePutInCenter);

        animations.PlaceDarkStoneOnMiddlePoint(sequence, putInCenterTime);

        sequence.OnComplete(delegate

        {
            done = true;
        });
    }
}
