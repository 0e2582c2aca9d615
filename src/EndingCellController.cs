/*
 * A selectable gallery cell for one ending. Setup reads discovery and hint state from the session
 * and chooses which images show for the given status. It also registers unlocked cells that are
 * not yet discovered with the gallery, so they join its reveal sequence. Selecting the cell
 * highlights it and passes its ending data and status to the gallery, and deselecting clears the
 * gallery's pending ending. Awake must fetch both services before Setup runs, because Setup reads
 * from both.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class EndingCellController : Selectable
{
    [Header("References")]
    [SerializeField] private Image highlighter;
    [SerializeField] private Image preview;
    [SerializeField] private Image background;
    [SerializeField] private Image hintIcon;
    [SerializeField] private Image hintIconAnimated;
    [SerializeField] private Image frame;
    [SerializeField] private Image nail;
    [SerializeField] private Image shadow;

    private IProgressionService progression;
    private ISessionService session;

    public EndingTypes Ending { get; private set; }
    /// <summary>
    /// Null until Awake has fetched the progression service (for example outside play mode), so
    /// callers compare with true rather than reading it directly.
    /// </summary>
    public bool? IsUnlocked => progression?.IsEndingUnlocked(Ending);
    public EndingData EndingData { get; private set; }

    private GalleryController galleryController;
    private CellStatus cellStatus;
    /// <summary>
    /// True once the cell sits in place: either the ending was already discovered when Setup ran,
    /// or FallAnimation has completed. It gates the highlight bounce.
    /// </summary>
    private bool fallComplete;

    private bool shouldDisplayCell => cellStatus == CellStatus.Hint || cellStatus == CellStatus.Unlocked;

    protected override void Awake()
    {
        base.Awake();

        if (Application.isPlaying)
        {
            // The highlighter starts fully transparent, and Highlight fades it in and out from
            // here.
            highlighter.color = new Color(highlighter.color.r, highlighter.color.g, highlighter.color.b, 0);

            progression = Bridavia.Core.Get<IProgressionService>();
            session = Bridavia.Core.Get<ISessionService>();
        }
    }

    protected override void Start()
    {
        base.Start();

        preview.gameObject.SetActive(IsUnlocked == true);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);

        Highlight();

        galleryController.SelectEnding(EndingData, cellStatus);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);

        Highlight(false);

        galleryController.DeselectEnding();
    }

    public void FallAnimation()
    {
        Sequence fallSequence = DOTween.Sequence();

        // Three overlapping tweens. The cell scales up from the zero scale set by Hide, starting
        // at 0s for 0.5s. It drops from 100 units above, starting at 0.25s. It swings back from a
        // relative 30-degree tilt, starting at 0.75s for 2s, so the whole fall lasts 2.75s.
        fallSequence.Insert(0, background.transform
                                .DOScale(1f, 0.5f)
                                .SetEase(Ease.OutBack));

        fallSequence.Insert(0.25f, background.transform
                                    .DOLocalMoveY(100f, 1.5f)
                                    .From()
                                    .SetEase(Ease.OutBounce));

        fallSequence.Insert(0.75f, background.transform
                                    .DOLocalRotate(30f * Vector3.forward, 2f)
                                    .SetRelative()
                                    .From(true)
                                    .SetEase(Ease.OutElastic));

        // Only after this does Highlight add the bounce to an unlocked cell.
        fallSequence.OnComplete(() => this.fallComplete = true);

    }
    public void Hide()
    {
        // Zero scale keeps the cell invisible until FallAnimation scales it back to 1.
        background.transform.localScale = Vector3.zero;
    }

    public void Emphasize()
    {
        FallAnimation();
    }

    public void Highlight(bool enable = true)
    {
        if (enable)
        {
            highlighter.DOFade(1, 0.1f);

            if (fallComplete && cellStatus == CellStatus.Unlocked)
            {
                float animationTime = 0.5f;
                DOTween.Kill(background.transform, complete: true); //finish overlaping tweens before the bounce
                // Jumps 10 units up and back to its current position in 0.25s.
                background.transform.DOLocalJump(background.transform.localPosition, 10f, 1, 0.5f * animationTime);

                // Tilts by a random 5 to 10 degrees in a random direction over 0.125s. After a
                // further 0.125s delay it rotates back to zero over 0.25s.
                background.transform.DORotate(Vector3.forward
                    * Mathf.Sign(UnityEngine.Random.value - 0.5f)
                    * UnityEngine.Random.Range(5f, 10f), 0.25f * animationTime)
                    .SetEase(Ease.OutQuad)
                    .SetRelative()
                    .OnComplete(() =>
                        background.transform.DORotate(Vector3.zero, 0.5f * animationTime)
                        .SetEase(Ease.OutBack)
                        .SetDelay(0.25f * animationTime));
            }


        }
        else
        {
            highlighter.DOFade(0, 0.1f);
        }
    }

    public void Setup(EndingTypes ending, GalleryController gallery, CellStatus cellStatus)
    {
        Ending = ending;
        // Endings already discovered count as fallen, so they skip the reveal and can bounce as
        // soon as they are highlighted.
        fallComplete = session.IsDiscovered(ending);
        EndingData = progression.GetEndingData(ending);

        this.galleryController = gallery;

        this.cellStatus = cellStatus;

        preview.sprite = EndingData.endingPic;
        GetComponent<DoubleClickEvent>().onDoubleClick += galleryController.PlayEnding;

        bool hintEverSeen = session.IsHintDiscovered(ending);

        // The background is re-enabled below only for Hint or Unlocked, so Locked and ComingSoon
        // cells show no background object.
        background.gameObject.SetActive(false);

        if (!fallComplete && cellStatus == CellStatus.Unlocked)
        {
            gallery.AddCellToSequence(this);
        }

        if (shouldDisplayCell)
        {
            background.gameObject.SetActive(true);
        }

        if (cellStatus == CellStatus.Hint)
        {
            // Hint cells keep the background object active but turn off its own Image and hide the
            // frame.
            background.enabled = false;
            frame.gameObject.SetActive(false);
        }

        shadow.enabled = cellStatus == CellStatus.Unlocked;
        nail.enabled = cellStatus == CellStatus.Unlocked;

        // The static icon shows only for hints that were seen in an earlier Setup.
        hintIcon.gameObject.SetActive(hintEverSeen && cellStatus == CellStatus.Hint);

        // On the first showing of a hint, the animated icon appears after 0.7s. The hint is then
        // marked discovered, so later setups show the static icon instead.
        if (!hintEverSeen && cellStatus == CellStatus.Hint)
        {
            DOTween.Sequence().InsertCallback(0.7f, () =>
            {
                hintIconAnimated.gameObject.SetActive(true);
            });
            session.SetHintDiscovered(ending);
        }
    }

}
