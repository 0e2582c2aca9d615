/*
 * Loops a state machine of DOTweenAnimation steps: GoToInside, Sacrifice, GoToOutside, Wait, then
 * back to GoToInside, with each step's onComplete starting the next. Each time GoToInside ends, a
 * random sprite is taken out of spritesToSacrifice and animated growing, flying off and fading.
 * When the list is empty, the machine moves to End, which has no listener, so the loop stops
 * there.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

public class SacrificeEveryItemLogic : SerializedMonoBehaviour
{
    public enum SacrificeItemStates
    {
        GoToInside,
        Sacrifice,
        GoToOutside,
        Wait,
        End
    }

    public float sacrificeMaxDistance = 3f;
    public float sacrificeTime = 1f;
    public float delayBetweenSacrificeAnimation = .2f;
    public float finalScaleItem = 1.5f;
    public SpriteRenderer sacrificeSpriteRenderer;
    /// <summary>
    /// Every state, End included, needs an entry here, or the lookups in InitializeStates and
    /// NextStep throw.
    /// </summary>
    public Dictionary<SacrificeItemStates, DOTweenAnimation> sacrificeSteps = new Dictionary<SacrificeItemStates, DOTweenAnimation>();
    public List<Sprite> spritesToSacrifice;

    /// <summary>
    /// Defaults to GoToInside, the first enum value, so Start begins there.
    /// </summary>
    private SacrificeItemStates currentStep;

    private void Start()
    {
        InitializeStates();
        // Because this call passes currentStep itself, it hides and then re-shows the same object
        // before restarting it.
        NextStep(currentStep);
        sacrificeSpriteRenderer.transform.localScale = Vector3.zero;
    }
    
    private void InitializeStates()
    {
        // Add onComplete behavionur to set next states in the animation state machine
        sacrificeSteps[SacrificeItemStates.GoToInside].onComplete.AddListener(PrepareSacrifice);
        sacrificeSteps[SacrificeItemStates.Sacrifice].onComplete.AddListener(() => NextStep(SacrificeItemStates.GoToOutside));
        sacrificeSteps[SacrificeItemStates.GoToOutside].onComplete.AddListener(() => NextStep(SacrificeItemStates.Wait));
        sacrificeSteps[SacrificeItemStates.Wait].onComplete.AddListener(() => NextStep(SacrificeItemStates.GoToInside));
    }

    private void PrepareSacrifice()
    {
        if (spritesToSacrifice.Count > 0)
        {
            SetNextSprite();
            SacrificeItemBehaviour(sacrificeSpriteRenderer);
            NextStep(SacrificeItemStates.Sacrifice);
        }
        else
        {
            NextStep(SacrificeItemStates.End);
        }
    }

    private void SetNextSprite()
    {
        // Integer Random.Range excludes the upper bound, so index runs from 0 to Count - 1.
        // Removing the entry means each sprite is shown at most once.
        int index = Random.Range(0, spritesToSacrifice.Count);
        sacrificeSpriteRenderer.sprite = spritesToSacrifice[index];
        spritesToSacrifice.RemoveAt(index);
    }

    private void SacrificeItemBehaviour(SpriteRenderer spriteRenderer)
    {
        // A whole angle from 0 to 179 degrees rotates the right vector, so the item flies
        // sacrificeMaxDistance to the right, upward or to the left, never downward.
        Vector3 dir = (Quaternion.Euler(0, 0, Random.Range(0, 180)) * Vector3.right) * sacrificeMaxDistance;
        spriteRenderer.color = Color.white;
        spriteRenderer.transform.localPosition = Vector3.zero;
        // With sacrificeTime 1, the item scales up in 0.3 s, pauses 0.2 s, then moves for 0.7 s.
        // The fade starts 0.2 s into the move and lasts 0.5 s, so both end together.
        DOTween.Sequence()
            .Append(spriteRenderer.transform.DOScale(finalScaleItem, sacrificeTime * 0.3f).SetEase(Ease.OutBack))
            .AppendInterval(delayBetweenSacrificeAnimation)
            .Append(spriteRenderer.transform.DOLocalMove(dir, sacrificeTime * 0.7f).SetEase(Ease.InQuad))
            .Join(spriteRenderer.DOFade(0f, sacrificeTime * 0.5f).SetDelay(sacrificeTime * 0.2f))
            .OnComplete(() =>
            {
                spriteRenderer.transform.localScale = Vector3.zero;
            });
    }

    private void NextStep(SacrificeItemStates step)
    {
        // Hiding the previous step first means only one step object is active at a time.
        sacrificeSteps[currentStep].gameObject.SetActive(false);
        sacrificeSteps[step].gameObject.SetActive(true);
        sacrificeSteps[step].DORestart();
        currentStep = step;
    }

    public void OnDrawGizmos()
    {
    }
}
