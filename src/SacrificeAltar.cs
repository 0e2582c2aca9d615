/*
 * Lets the hero sacrifice carried items at the altar, either on entering its trigger or through
 * `Activate_`. TetraGems are kept; every other item is prepared, spun around the hero and faded
 * out, then removed. Each sacrifice lights emblem child markers, and the ending launches once all
 * markers are lit. A princess among the items loads the princess-sacrifice ending. Otherwise a
 * dark stone marks the stone destroyed, switches to the light background and may narrate. The
 * `sacrificing` flag blocks new sacrifices until the whole tween chain has finished.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;

public class SacrificeAltar : MonoBehaviour
{
    public Vector2 itemsOffset;
    [SerializeField] LocalizedString destroyedDarkstoneNarration;
    [SerializeField] Transform sacrificeEmblem;
    [SerializeField] UnityEvent onItemsSacrificed;
    [SerializeField] UnityEvent onItemsNotSacrificed;

    LetterboxController letterboxController;
    int sacrificedItems;
    int maxSacrifices;
    bool sacrificing;

    void Awake()
    {
        letterboxController = ProCamera2D.Instance.GetComponent<LetterboxController>();
        if (sacrificeEmblem != null)
        {
            // Each child of the emblem is one marker, so the child count sets how many sacrificed
            // items are needed for the ending.
            maxSacrifices = sacrificeEmblem.childCount;
        } 
        DeactivateEmblemMarkers();
    }

    void DeactivateEmblemMarkers()
    {
        if (sacrificeEmblem != null)
        {
            foreach (Transform child in sacrificeEmblem)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void Activate_()
    {
        // This path needs at least two items. It passes null because the trigger handler never
        // reads its collider argument.
        if (Hero.instance.currentItems.Count > 1)
        {
            OnTriggerEnter2D(null);
        }
        else
        {
            onItemsNotSacrificed.Invoke();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Hero hero = Hero.instance;
        if (!sacrificing && hero != null && hero.currentItems.Count > 0)
        {
            sacrificing = true;
            hero.WithdrawAllItems();
            // Counted after withdrawing and before any removal, so this count includes TetraGems
            // that will stay with the hero.
            int itemsToSacrifice = hero.currentItems.Count;

            hero.SetPlayerInputEnabled(false);
            hero.character.ForceAnimation(PlatformerPro.AnimationState.act_1, 4f);
            letterboxController.Set(true);

            foreach (CharacterItem item in hero.currentItems)
            {
                if (item.ItemType != ItemTypes.TetraGem)
                    item.PrepareToSacrifice();
            }

            // The steps run in order: scale-in (0.5 s), orbit (3 s) and fade-out (1 s). Cleanup
            // runs only when the last step completes.
            GetItemsScaleTweener(hero).OnComplete(() =>
            {
                GetRotationSequence(hero).OnComplete(() =>
                {
                    GetFadingSequence(hero).OnComplete(() =>
                    {
                        // Walks backwards so indices still ahead stay valid if `RemoveTreasure`
                        // shrinks `currentItems`.
                        for (int i = hero.currentItems.Count - 1; i >= 0; i--)
                        {
                            if (hero.currentItems[i].ItemType != ItemTypes.TetraGem)
                                hero.RemoveTreasure(hero.currentItems[i].ItemType);
                        }
                        hero.SetPlayerInputEnabled(true);
                        // Undoes the `itemsOffset` move made in `GetItemsScaleTweener`.
                        hero.ItemsContainer.localPosition -= (Vector3)itemsOffset;

                        letterboxController.Deactivate();

                        // Receives the count taken before removal, so any kept TetraGem also
                        // lights a marker.
                        TriggerEndingIfSacrificesReached(itemsToSacrifice);
                        onItemsSacrificed.Invoke();
                        sacrificing = false;
                    });
                });
            });
        }
        else
        {
            onItemsNotSacrificed.Invoke();
        }
    }

    void TriggerEndingIfSacrificesReached(int itemsToSacrifice)
    {
        IncreaseSacrificeMarker(itemsToSacrifice);
        if (sacrificedItems >= maxSacrifices)
        {
            EndLauncher endLauncher = GetComponent<EndLauncher>();
            if (endLauncher != null)
            {
                endLauncher.LaunchEnding();
            }
        }
    }

    void IncreaseSacrificeMarker(int itemsToSacrifice)
    {
        if (sacrificeEmblem != null)
        {
            // Clamped to the marker count. For example, with 5 markers, 3 already lit and 4 items,
            // this gives min(5,7)=5, so markers 3 and 4 are shown.
            int newSacrifices = Mathf.Min(maxSacrifices, sacrificedItems + itemsToSacrifice);
            Transform marker;
            int order = 0;
            Sequence showSequence = DOTween.Sequence();
            for (int i = sacrificedItems; i < newSacrifices; i++)
            {
                marker = sacrificeEmblem.GetChild(i);
                sacrificeEmblem.GetChild(i).gameObject.SetActive(true);
                marker.localScale = Vector3.zero;
                // Each marker pops in 0.2 s after the previous one.
                showSequence.Insert(order * 0.2f, marker.DOScale(1f, 0.3f).SetEase(Ease.OutBack));
                order++;
            }
            sacrificedItems = newSacrifices;
        }
    }

    Tweener GetItemsScaleTweener(Hero hero)
    {
        hero.ItemsContainer.DOLocalMove(itemsOffset, 0.5f);
        // `From()` makes the container grow from zero up to its current scale while it moves to
        // `itemsOffset`.
        return hero.ItemsContainer.DOScale(Vector3.zero, 0.5f).From();
    }

    Sequence GetRotationSequence(Hero hero)
    {
        float radius = 0f;
        float baseAngle = 90f;
        return DOTween.Sequence()
            .Join(DOTween
                .To(() => radius, x => radius = x, 2f, 3f)
                .SetEase(Ease.InOutExpo))
            .Join(DOTween
                .To(() => baseAngle, x => baseAngle = x, 360f, 3f)
                .SetEase(Ease.InOutExpo))
            .OnUpdate(() =>
            {
                // The step comes from the full item count, while `idx` advances only for
                // non-TetraGem items. For example, 4 items sit 90° apart, starting at `baseAngle`.
                float angleIncrement = 360f / hero.currentItems.Count;
                int idx = 0;
                foreach (CharacterItem item in hero.currentItems)
                {
                    if (item.ItemType != ItemTypes.TetraGem)
                    {
                        // Over 3 s the radius grows from 0 to 2 while `baseAngle` turns from 90°
                        // to 360°, so items spiral outward.
                        float rad = Mathf.Deg2Rad * (baseAngle + angleIncrement * idx);
                        float x = Mathf.Cos(rad) * radius;
                        float y = Mathf.Sin(rad) * radius;
                        item.transform.localPosition = new Vector3(x, y);
                        idx++;
                    }
                }
            });
    }

    Sequence GetFadingSequence(Hero hero)
    {
        Sequence sequence = DOTween.Sequence();
        float finalScale = 5f;
        float fadeDuration = 1f;

        bool hasPrincess = hero.HasItem(ItemTypes.Princess);
        bool hasDarkstone = hero.HasItem(ItemTypes.DarkStone);

        foreach (CharacterItem item in hero.currentItems)
        {
            // TetraGems are kept, so they neither fly away nor fade.
            if (item.ItemType == ItemTypes.TetraGem)
                continue;
            // This vector always has length 5. With `SetRelative`, each item flies 5 units
            // straight away from the hero.
            Vector2 direction = (item.transform.position - hero.transform.position).normalized * finalScale;
            sequence.Join(item.transform.DOMove(direction, fadeDuration).SetRelative(true).SetEase(Ease.InExpo));
            SpriteRenderer sr = item.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                sequence.Join(sr.DOFade(0f, fadeDuration).SetEase(Ease.InExpo));
            }
        }

        // The princess check wins over the dark stone. Appended callbacks run only after every
        // joined fade has finished.
        if (hasPrincess)
        {
            sequence.AppendCallback(() => GameplayDirector.LoadEnding(EndingTypes.SacrificePrincess, 0.5f));
        }
        else if(hasDarkstone)
        {
            sequence.AppendCallback(() => 
            {
                GameplayDirector.instance.isDarkStoneDestroyed = true;
                DarkBgController.instance.SetLightBg();

                IEventService eventService = Bridavia.Core.Get<IEventService>();
                // Narration is skipped when the localized text resolves to null.
                if ((string)destroyedDarkstoneNarration != null)
                {
                    eventService.Trigger(new E_Narrate { text = (string)destroyedDarkstoneNarration });
                }
            });
        }

        return sequence;
    }
}
