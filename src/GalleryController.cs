/*
 * Runs the endings gallery screen. Start creates endingsUnlockedSequence and then fills the grid;
 * during the fill, cells that are unlocked but not yet discovered add timed scroll-and-fall steps
 * to that sequence. Selecting a cell updates the title and hint panel and records which ending a
 * double-click may play, and only unlocked endings can be played. Opening options or skin
 * selection disables the canvas group until the matching close event re-enables it. In
 * gallery-only view the screen ignores input and starts the game a delay after the reveal sequence
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable 0649
public class GalleryController : MonoBehaviour
{
    [SerializeField] private string endingsCountMessage = "{0}/{1}";
    [SerializeField] private float timeBetweenFrameFalling = 1f;
    [SerializeField] private float delayPlayWhenNoInteractable = 1.5f;
    [SerializeField] private string lockedMessage = "???";

    public Color lockedColor;
    public Color unlockedColor;
    public Color soonColor;

    [SerializeField] private TextMeshProUGUI endingsUnlockedText;
    [SerializeField] private Button optionsButton;
    [SerializeField] private Button charactersButton;
    [SerializeField] private TextMeshProUGUI endingTitle;
    [SerializeField] private TextMeshProUGUI endingHint;
    [SerializeField] private EndingsGridController scrollController;

    [SerializeField] private LocalizedString endingTitleBase;
    [SerializeField] private LocalizedString endingHintBase;
    [SerializeField] private LocalizedString comingSoonMessage;

    /// <summary>
    /// Resolved from the service locator on every access instead of being cached in Awake.
    /// </summary>
    private SkinSelectorService skinSelector => Bridavia.Core.Get<SkinSelectorService>();
    private IProgressionService progression;

    private IEndingService endingService;
    private IOptionsService optionsService;
    private ISessionService session;
    private ILocalizationService localization;

    private EndingTypes endingToPlay;
    private EndingData endingSelected;
    private CellStatus statusSelected;

    private PitchTester pitchTester;
    private CanvasGroup canvasGroup;

    private Sequence endingsUnlockedSequence;
    /// <summary>
    /// Set on the first play and never cleared here, so repeated double-clicks load at most one
    /// ending.
    /// </summary>
    private bool playingEnding;

    private int endingsUnlockedCounter;

    private void Awake()
    {
        progression = Bridavia.Core.Get<IProgressionService>();
        endingService = Bridavia.Core.Get<IEndingService>();
        optionsService = Bridavia.Core.Get<IOptionsService>();
        session = Bridavia.Core.Get<ISessionService>();
        localization = Bridavia.Core.Get<ILocalizationService>();

        pitchTester = GetComponent<PitchTester>();
        canvasGroup = GetComponent<CanvasGroup>();

        scrollController.Setup(this);

        AddButtonListeners();

        localization.onLocalizeEvent += OnLocalize;

        if (Bridavia.Core.Get<ISceneService>().GalleryOnlyView)
        {
            CanvasGroup group = GetComponent<CanvasGroup>();
            group.interactable = false;
            group.blocksRaycasts = false;
        }

    }

    private void Start()
    {
        List<EndingData> allEndings = progression.GetAllEndings();

        endingsUnlockedText.text = string.Format(endingsCountMessage, progression.UnlockedEndingsCount, allEndings.Count);
        endingTitle.text = "";
        endingHint.text = "";

        // Must exist before FillEndingsGrid, because cells call AddCellToSequence during the fill.
        endingsUnlockedSequence = DOTween.Sequence();

        scrollController.FillEndingsGrid(allEndings);

        endingsUnlockedSequence.OnComplete(() =>
        {
            if (Bridavia.Core.Get<ISceneService>().GalleryOnlyView)
            {
                DOTween.Sequence().InsertCallback(delayPlayWhenNoInteractable, () =>
                {
                    MainMenuDirector.PlayGame();
                });
            }
        });
    }

    private void OnDestroy()
    {
        localization.onLocalizeEvent -= OnLocalize;
    }

    private void OnLocalize()
    {
        RefreshEndingPanel(refreshStrings: true);
    }

    private void AddButtonListeners()
    {
        optionsButton.onClick.AddListener(() =>
        {
            optionsService.DisplayOptions();
            SetCanvasGroupActive(false);
        });

        charactersButton.onClick.AddListener(() =>
        {
            skinSelector.TryDisplay();
            SetCanvasGroupActive(false);
        });

        Events.Subscribe<E_SkinSelectionClosed>(this.gameObject, OnHideCharacterSelection);
        Events.Subscribe<E_OnOptionsClosed>(this.gameObject, OnOptionsClosed);
    }

    private void OnHideCharacterSelection()
    {
        SetCanvasGroupActive(true);
        charactersButton.Select();
    }

    public void AddCellToSequence(EndingCellController cell)
    {
        // Each reveal starts timeBetweenFrameFalling after the previous one; with the default 1s,
        // the third cell starts at 2s.
        endingsUnlockedSequence.Insert(endingsUnlockedCounter * timeBetweenFrameFalling, ScrollToEnding(cell));
        endingsUnlockedCounter++;
    }

    private Sequence ScrollToEnding(EndingCellController cell)
    {
        EndingTypes endingType = cell.Ending;

        // Hidden at once, so the cell stays invisible until Emphasize plays its fall. It is marked
        // discovered now, so later visits show it in place without a reveal.
        cell.Hide();

        session.SetDiscovered(endingType);

        // Waits 0.5s, scrolls to the cell, and only when the scroll completes plays the fall and
        // the pitch sound.
        return DOTween.Sequence().
            AppendInterval(0.5f).
            AppendCallback(() =>
              {
                  scrollController.MoveToEnding(endingType).
                        OnComplete(() =>
                        {
                            cell.Emphasize();
                            pitchTester.PlayPitch();
                        });
              });
    }

    public void SelectEnding(EndingData ending, CellStatus cellStatus)
    {
        SetSelectedState(ending, cellStatus);

        SetEndingToPlay();
        scrollController.MoveToEnding(ending.endingType);
        RefreshEndingPanel();
    }

    public void DeselectEnding()
    {
        // A double-click after deselection then plays nothing; the panel text is left as it was.
        endingToPlay = EndingTypes.None;
    }

    private void SetSelectedState(EndingData ending, CellStatus status)
    {
        endingSelected = ending;
        statusSelected = status;
    }

    private void RefreshEndingPanel(bool refreshStrings = false)
    {
        if (endingSelected != null)
        {
            // On a language change, the ending data refreshes its strings before the panel is
            // rebuilt.
            if (refreshStrings)
                endingSelected.ForceRefreshStrings();

            SetEndingData();
            SetEndingTitleColor();
        }
    }

    private void SetEndingTitleColor()
    {
        // Locked and Hint use lockedColor, ComingSoon uses soonColor, and Unlocked uses
        // unlockedColor.
        endingTitle.color = ((statusSelected == CellStatus.Locked
            || statusSelected == CellStatus.Hint)) ? lockedColor
            : (statusSelected == CellStatus.ComingSoon) ? soonColor
            : unlockedColor;
    }

    private void SetEndingData()
    {
        int number = progression.GetEndingNumber(endingSelected.endingType);
        string title = GetEndingTitleText(endingSelected.Title, statusSelected);
        string hint = GetEndingHintText(endingSelected.Hint, statusSelected);

        // The title format receives the ending number as {0} and the title as {1}.
        endingTitle.text = string.Format(endingTitleBase.ToString(), number, title);
        endingHint.text = string.Format(endingHintBase.ToString(), hint);
    }

    private string GetEndingHintText(string hintText, CellStatus cellStatus)
    {
        // Hint cells reveal their hint text even though their title still shows lockedMessage.
        return (cellStatus == CellStatus.Unlocked || cellStatus == CellStatus.Hint)
                ? hintText
                : lockedMessage;
    }

    private string GetEndingTitleText(string titleText, CellStatus cellStatus)
    {
        // ComingSoon shows comingSoonMessage, any other status except Unlocked shows
        // lockedMessage, and only Unlocked shows the real title.
        return (cellStatus == CellStatus.ComingSoon)
            ? comingSoonMessage.ToString()
            : (cellStatus != CellStatus.Unlocked)
            ? lockedMessage
            : titleText;
    }

    private void SetEndingToPlay()
    {
        endingToPlay = (statusSelected == CellStatus.Unlocked) ? endingSelected.endingType : EndingTypes.None;
    }

    public void PlayEnding()
    {
        if (!playingEnding && endingToPlay != EndingTypes.None)
        {
            playingEnding = true;

            endingService.LoadEnding(new EndingCinematicConfiguration() { ending = endingToPlay, skippable = true }, useTransition: true);
        }
    }

    private void OnOptionsClosed(E_OnOptionsClosed obj)
    {
        StartCoroutine(SelectOptionsButton());
        SetCanvasGroupActive(true);
    }

    private IEnumerator SelectOptionsButton()
    {
        // Clears the selection and waits one frame, so the options button receives a fresh
        // selection after the options screen closes.
        EventSystem.current.SetSelectedGameObject(null);
        yield return null;
        optionsButton.Select();
    }


    private void SetCanvasGroupActive(bool active)
    {
        canvasGroup.interactable = active;
        canvasGroup.blocksRaycasts = active;
    }
}
