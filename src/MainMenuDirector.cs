/*
 * Drives the gallery menu. It wires the buttons, switches to a gallery-only layout when asked, and
 * routes play, prototype and exit through a camera exit event whose end callback performs the
 * chosen scene change. The transitioning flag lets only the first request through. The static
 * PlayGame lets other code start play on the current instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuDirector : MonoBehaviour
{
    public Button playButton;
    public Button playProtoButton;
    public Button exitButton;

    #region Deprecated
    public GalleryController galleryController;

    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private FTUXComponent FTUXGalleryLoaded;
    [SerializeField] private FTUXComponent FTUXPressPlayInGallery;

    [Header("Interactable references")]
    [SerializeField] private GameObject rightPanel;
    [SerializeField] private GameObject leftMargin;
    [SerializeField] private GameObject rightMargin;
    #endregion

    private IOptionsService optionsService;
    private IInputService input;
    /// <summary>
    /// Shadowed in ApplyPreviousEndSettings by a local of the same name with a different service
    /// type.
    /// </summary>
    private SkinSelectorService skinSelector => Bridavia.Core.Get<SkinSelectorService>();
    /// <summary>
    /// Once set, it stays set for the life of this component in this class, so later play or exit
    /// requests are ignored.
    /// </summary>
    private bool transitioning = false;

    private bool interactable = false;

    private static MainMenuDirector instance;

    void Awake ()
    {
        instance = this;

        optionsService = Bridavia.Core.Get<IOptionsService>();
        input = Bridavia.Core.Get<IInputService>();

        playButton.Select();
    }

    void Start ()
    {
        // In gallery-only view the right panel and exit button are hidden, the margins are shown,
        // and Cancel no longer exits.
        SetInteractable(!Bridavia.Core.Get<ISceneService>().GalleryOnlyView);

        playButton.onClick.AddListener(Play);
        playProtoButton.onClick.AddListener(PlayProto);
        exitButton.onClick.AddListener(Exit);

        FTUXGalleryLoaded.TriggerEvent();

        ApplyPreviousEndSettings();
    }

    private void SetInteractable (bool interactable)
    {
        this.interactable = interactable;
        rightPanel.SetActive(interactable);
        exitButton.gameObject.SetActive(interactable);
        rightMargin.SetActive(!interactable);
        leftMargin.SetActive(!interactable);
    }

    public static void PlayGame()
    {
        // Does nothing when no menu instance exists; OnDestroy clears the instance.
        instance?.Play();
    }

    public void Play()
    {
        MakeTransitionTo(Bridavia.Core.Get<ISceneService>().ExitGallery);
    }

    public void PlayProto()
    {
        MakeTransitionTo(Bridavia.Core.Get<Proto.Services.IPrototypeService>().Initialize);
    }

    private void MakeTransitionTo(System.Action onTransitionExit)
    {
        if (!transitioning)
        {
            transitioning = true;
            canvasGroup.interactable = false;

            // Fires on each transition this method starts, before the camera event.
            FTUXPressPlayInGallery.TriggerEvent();
            Bridavia.Core.Get<IEventService>().Trigger(new E_CameraTransitionExit()
            {
                OnTransitionExitEnded = onTransitionExit
            });
        }
    }

    void Update ()
    {
		// Submit plays the gallery ending regardless of the interactable and transitioning flags.
		if (input.SubmitDown)
		{
			galleryController.PlayEnding();
		}

        if (input.CancelDown && interactable)
		{
			Exit();
		}
    }

	private void Exit()
    {
        // Cancel steps back one layer at a time: options close first, then the skin selector if
        // TryHide reports it hid, and only then the scene exits.
        if (optionsService.IsDisplayed)
        {
            optionsService.Hide();
        }
        else if (!skinSelector.TryHide() && !transitioning)
        {
            transitioning = true;

            canvasGroup.interactable = false;
            Bridavia.Core.Get<IEventService>().Trigger(new E_CameraTransitionExit()
            {
                OnTransitionExitEnded = () => Bridavia.Core.Get<ISceneService>().GoToTitle()
            });
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void ApplyPreviousEndSettings()
    {
        IProgressionService progressionService = Bridavia.Core.Get<IProgressionService>();

        IHeroSkinsService skinSelector = Bridavia.Core.Get<IHeroSkinsService>();

        ISessionService session = Bridavia.Core.Get<ISessionService>();

        EndingData lastEnding = progressionService.EndingUnlockedInLastRun;

        if (IsValidToSet(session, lastEnding))
        {
            skinSelector.Set(lastEnding.skinToChange);
        }
    }

    private static bool IsValidToSet(ISessionService session, EndingData lastEnding)
    {
        // Unlike the loading-screen check, this one requires at least one finished run instead of
        // looking at the previous scene.
        return session.Runs > 0
            && !session.IsInitialTextReaded(lastEnding.endingType)
            && lastEnding.changeSkinMode == ChangeSkinModes.OnLoadScreen;
    }
}
