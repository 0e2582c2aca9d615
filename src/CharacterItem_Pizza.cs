/*
 * Makes the pizza a timed item. Start begins a chronometer and shows a UI timer for time seconds,
 * and Update rots the pizza once that time has passed. Rotting removes the item, throws a
 * rotten-pizza prefab from the hero, hides the timer and narrates a localized line. Give instead
 * stops the countdown and flies the pizza to a transform, returning a promise that resolves once
 * the animation ends and the item is removed.
 */
using Bridavia;
using DG.Tweening;
using RSG;
using UnityEngine;

public class CharacterItem_Pizza : CharacterItem
{   
    private const PlatformerPro.AnimationState GiveAnimation = (PlatformerPro.AnimationState)4003;

    [Header("Rotten pizza values")]
    [SerializeField]
    private Vector2     throwForce;
    [SerializeField]
    private float   time;
    [SerializeField]
    private GameObject  rottenPizzaPrefab;

    Chronometer chronometer;

    protected override void Start()
    {
        base.Start();
        chronometer = new Chronometer(false, true);
        StartTimer();
    }

    private void StartTimer()
    {
        Events.Trigger(new E_UITimer_SetTime() { time = time });
    }
    
    private void HideTimer()
    {
        Events.Trigger(new E_UITimer_Hide());
    }

    private void Update()
    {
        if (chronometer.Passed(time))
        {
            DestroyPizza();
        }
    }

    private void DestroyPizza()
    {
        RemoveItem();
        Rigidbody2D rottenPizza = Instantiate(rottenPizzaPrefab, Hero.instance.transform.position, Quaternion.identity).GetComponent<Rigidbody2D>();
        // The hero's x-scale cast to int gives the throw direction. The force is throwForce
        // multiplied component-wise by (dir, 1), so with a scale of -1 the pizza goes left and up.
        int dir = (int)Hero.instance.transform.localScale.x;
        HideTimer();
        rottenPizza.AddForce(throwForce * (Vector2.right * dir + Vector2.up));
        Core.Get<IEventService>().Trigger(new E_Narrate() {text = Core.Get<ILocalizationService>().GetLocalizedString("narrations/foodspoiled")});
    }

    public IPromise Give(Transform to)
    {
        Promise promise = new Promise();        
        Hero hero = Hero.instance;

        Sequence sequence = DOTween.Sequence();
        transform.SetParent(null);
        hero.character.SetVelocityY(0);
        // The pizza given away can no longer go bad.
        chronometer.Pause();
        HideTimer();
        hero.character.ForceAnimation(GiveAnimation, 1f);
        sequence.Append(transform.DOMoveY(1, 1).SetRelative());
        sequence.Append(transform.DOMove(to.position, 1).SetEase(Ease.InBack));
        // The shrink starts at 1.8 s, overlapping the last 0.2 s of the two-second flight.
        sequence.Insert(1.8f, transform.DOScale(Vector3.zero, 0.3f));
        sequence.OnComplete(() =>
        {
            RemoveItem();
            promise.Resolve();
        });

        return promise;
    }
    
    void RemoveItem()
    {
        Hero.instance.RemoveTreasure(ItemType);
    }
}
