/*
 * Fades a sprite in while the hero is inside the area and swaps the music for the duration. On
 * entry the current music is saved, then the sequence waits half of fadeTime, switches tracks and
 * fades in over the other half. A progression unlock with narration can run at a fixed time on the
 * same timeline. On exit the saved music returns at once and the sprite fades out over unFadeTime.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;

public class FadeSpriteArea : TriggerArea
{
    public SpriteRenderer renderer;

    public float fadeTime;

    /// <summary>
    /// Time from the start of the entry sequence, not from the end of the fade.
    /// </summary>
    public float unlockProgressionAt;
    public float unFadeTime;
    public string unlockProgressionID;

    public LocalizedString narrationOnEndTransition;


    public AudioClip hdMusic;
    public float hdLoopAt;

    Sequence sequence;

    AudioClip previousMusic;
    float previousLoopAt;


    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() != null)
        {
            // Saved on each entry, so a later exit restores whatever was playing just before.
            previousMusic = MusicDirector.instance.CurrentClip;
            previousLoopAt = MusicDirector.instance.LoopAt;

            // Killing the running sequence keeps an entry fade and an exit fade from fighting over
            // the same alpha.
            sequence?.Kill();
            sequence = DOTween.Sequence();
            // With fadeTime 2 the wait is 1 second, then the music switches and the fade takes 1
            // second.
            sequence.AppendInterval(fadeTime * 0.5f);
            sequence.AppendCallback(()=>MusicDirector.SwitchMusic(hdMusic, hdLoopAt));
            sequence.Append(renderer.DOFade(1, fadeTime * 0.5f));

            if (!string.IsNullOrEmpty(unlockProgressionID))
            {
                // InsertCallback places the call at an absolute time, so it can land before,
                // during or after the fade.
                sequence.InsertCallback(unlockProgressionAt, delegate
                {
                    Bridavia.Core.Get<IOptionalProgressionService>().Unlock(unlockProgressionID);
                    // Narration is queued in order behind any narration already running.
                    Events.Trigger(new E_Narrate
                    {
                        behaviour = NarrationBehaviour.Secuential,
                        text = narrationOnEndTransition
                    });
                });
            }

        }
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        if (collider.GetComponent<Hero>() != null)
        {
            MusicDirector.SwitchMusic(previousMusic, previousLoopAt);

            // Stops a pending entry sequence, so its music switch and unlock callback cannot fire
            // after the hero leaves.
            sequence?.Kill();
            sequence = DOTween.Sequence();
            sequence.Append(renderer.DOFade(0, unFadeTime));
        }
    }
}
