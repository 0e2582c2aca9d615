/*
 * Acts as a piloted wardrobe for changing the hero's skin. Entering its trigger makes it the
 * hero's interactable. While piloted, left and right step through the skin service's available
 * skins, wrapping at both ends. Each step applies the new skin to the service at once. Opening
 * swaps to the open sprite and scales the arrows in; closing scales them out and returns control
 * only after that animation ends.
 */
using System.Collections.ObjectModel;
using DG.Tweening;
using RSG;
using UnityEngine;

public class SkinWardrobe : Pilotable
{
    public Transform leftArrow;
    public Transform rightArrow;
    public Sprite openSprite;
    public Sprite closedSprite;
    public SkinComponent heroSkinComponent;
    /// <summary>
    /// Synced in `Start` to the service's current skin, so the first step moves from the skin
    /// already worn.
    /// </summary>
    public int currentSkinIndex;

    SpriteRenderer spriteRenderer;

    /// <summary>
    /// Read from the service on every access, not cached.
    /// </summary>
    public ObservableCollection<SkinDataInfo> AvailableSkins => SkinService.AllAvailable;
    private IHeroSkinsService SkinService => Bridavia.Core.Get<IHeroSkinsService>();

    /// <summary>
    /// Offered for interaction only while nobody is piloting it.
    /// </summary>
    public override bool IsInteractionAvailable => !InUse;

    protected override void Awake()
    {
        base.Awake();
        spriteRenderer = GetComponent<SpriteRenderer>();
        rightArrow.localScale = Vector3.zero;
        leftArrow.localScale = Vector3.zero;
    }

    protected override void Start()
    {
        base.Start();
        SetSkinIndex();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Hero.instance.Interactable = this;
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == Hero.instance.gameObject)
        {
            Hero.instance.Interactable = null;
        }
    }

    public void SelectPreviousSkin()
    {
        SetSkinByIndex(currentSkinIndex - 1);
    }

    public void SelectNextSkin()
    {
        SetSkinByIndex(currentSkinIndex + 1);
    }

    void SetSkinByIndex(int newIndex)
    {
        // Wraps around at both ends. For example, with 3 skins, index 0 minus 1 becomes 2, and
        // index 2 plus 1 becomes 0.
        if (newIndex < 0)
        {
            currentSkinIndex = AvailableSkins.Count - 1;
        }
        else if (newIndex >= AvailableSkins.Count)
        {
            currentSkinIndex = 0;
        }
        else currentSkinIndex = newIndex;

        SkinService.Set(AvailableSkins[currentSkinIndex]);
    }

    protected override IPromise BeforeReturnControl()
    {
        // Resolved only when the left arrow's scale-out completes. Both arrows use the same 0.35 s
        // duration, so both have finished by then.
        Promise returnPromise = new Promise();

        Debug.Log("Wardrove closed");
        spriteRenderer.sprite = closedSprite;
        // Stops any running opening scale-up, so it cannot fight the close.
        DOTween.Kill(leftArrow);
        DOTween.Kill(rightArrow);
        rightArrow.DOScale(0f, 0.35f).SetEase(Ease.InBack);
        leftArrow.DOScale(0f, 0.35f).SetEase(Ease.InBack).OnComplete(() =>
        {
            returnPromise.Resolve();
        });

        return returnPromise;
    }

    protected override void AfterReturnControl()
    {
    }
    protected override IPromise BeforeGetControl()
    {
        Debug.Log("Wardrove opened");
        spriteRenderer.sprite = openSprite;
        return GetDummyPromise();
    }
    protected override void AfterGetControl()
    {
        DOTween.Kill(leftArrow);
        DOTween.Kill(rightArrow);
        rightArrow.DOScale(1f, 0.35f).SetEase(Ease.OutBack);
        leftArrow.DOScale(1f, 0.35f).SetEase(Ease.OutBack);
    }

    protected override void OnLeftPressed()
    {
        SelectPreviousSkin();
        // Completed, not just killed, so an opening scale-up still running ends at full size.
        DOTween.Kill(leftArrow, true);
        leftArrow.localPosition = new Vector3(-0.5f, 1.25f, 0f);
        leftArrow.DOLocalMoveX(-0.125f, 0.125f).SetLoops(2, LoopType.Yoyo).SetRelative(true);
    }
    protected override void OnRightPressed()
    {
        SelectNextSkin();
        // Mirrors the left arrow: completes its tweens, resets its position and nudges it 0.125
        // right and back.
        DOTween.Kill(rightArrow, true);
        rightArrow.localPosition = new Vector3(0.5f, 1.25f, 0f);
        rightArrow.DOLocalMoveX(0.125f, 0.125f).SetLoops(2, LoopType.Yoyo).SetRelative(true);
    }

    int GetSkinIndex(ulong skinID)
    {
        int index = -1;
        for (int i = 0; i < AvailableSkins.Count; i++)
        {
            if (AvailableSkins[i].ID == skinID)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    void SetSkinIndex()
    {
        ulong currentSkinID = SkinService.Current.ID;
        int skinIndex = GetSkinIndex(currentSkinID);

        // An ID not in the list falls back to index 0 without changing the skin set on the
        // service.
        if (skinIndex < 0)
        {
            currentSkinIndex = 0;
        }
        else currentSkinIndex = skinIndex;
    }
}
