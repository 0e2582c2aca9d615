/*
 * Drives the title screen with a four-state machine: waiting for start, choosing a save slot,
 * loading the save, and a quit hold. Start looks up services, hooks the options button and the
 * options-closed event, registers the states and fades in from black. Entering the start-prompt
 * and slot-selection states kills the running DOTween sequence and builds a new one. That sequence
 * plays the logo and save panel tweens forward or backward and toggles interactivity. Update ticks
 * the machine every frame.
 */
using Bridavia;
using DG.Tweening;
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TitleDirector : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recent Awake overwrites it.
    /// </summary>
    public static TitleDirector instance;

    public ExitHolder holder;
    public Image fader;
    public Button optionsButton;
    public CanvasGroup canvasGroup;
    public GameObject pressStart;
    public DOTweenAnimation logoTween;
    public DOTweenAnimation savePanelTween;
    public AudioClip startPressedSound;

    private IOptionsService optionsService;
    private IInputService input;
    private StateMachine<TitleStates> titleStateMachine;
    public SaveSlotController[] saveSlots;
    private AudioSource audioSource;
    /// <summary>
    /// The single running UI sequence, replaced when the start-prompt or slot-selection state is
    /// entered.
    /// </summary>
    private Sequence sequence;

    #region Popup Panel exit
    [Header("Popup Panel exit")]
    public PopupPanel popupExit;
    public LocalizedString description;
    public LocalizedString cancelLabel;
    public LocalizedString acceptLabel;
    #endregion

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        optionsService = Core.Get<IOptionsService>();
        // Opening options disables the title canvas group; OnOptionsClosed enables it again.
        optionsButton.onClick.AddListener(() =>
        {
            optionsService.DisplayOptions(); SetCanvasGroupActive(false);
        });

        input = Core.Get<IInputService>();
        Core.Get<IEventService>().Subscribe<E_OnOptionsClosed>(gameObject, OnOptionsClosed);

        titleStateMachine = new StateMachine<TitleStates>();
        titleStateMachine.AddState(TitleStates.WaitForPlayerStart, WaitForPlayerStart_Enter, WaitForPlayerStart_Update);
        titleStateMachine.AddState(TitleStates.SelectSaveFile, SelectSaveFile_Enter, SelectSaveFile_Update);
        titleStateMachine.AddState(TitleStates.LoadingSaveFile, LoadingSaveFile_Enter);
        titleStateMachine.AddState(TitleStates.Quit, Quit_Enter, Quit_Update, Quit_Exit);
        // All states are registered before the first state is set.
        titleStateMachine.CurrentState = TitleStates.WaitForPlayerStart;

        SetHighlightToNormalIfMobile();

        // Alpha is forced to 1 first so the 0.5 s fade always starts fully opaque.
        fader.color = new Color(fader.color.r, fader.color.g, fader.color.b, 1);
        fader.DOFade(0, 0.5f);
    }

    private void Popup_Quit_Update()
    {
        // Reads Unity's Input directly rather than the input service.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popupExit.Cancel();
        }
    }

    void SetPopupDisplayData()
    {
        // Accept quits the application, and cancel returns the title to WaitForPlayerStart.
        popupExit.Data = new PopupPanelData()
        {
            descriptionKey = description,
            accept = new PopupPanelButton()
            {
                labelKey = acceptLabel,
                action = () => { Application.Quit(); }
            },
            cancel = new PopupPanelButton()
            {
                labelKey = cancelLabel,
                action = () => { titleStateMachine.CurrentState = TitleStates.WaitForPlayerStart; }
            }
        };
    }


    void Popup_Quit_Enter()
    {
        popupExit.Display();
    }

    void SetHighlightToNormalIfMobile()
    {
    }

    void Update()
    {
        // The machine is null until Start creates it.
        if (titleStateMachine != null)
        {
            titleStateMachine.Update();
        }
    }

    void OnOptionsClosed(E_OnOptionsClosed obj)
    {
        // Restores focus to the options button and reenables the title UI after options close.
        StartCoroutine(SelectOptionsButton());
        SetCanvasGroupActive(true);
    }

    IEnumerator SelectOptionsButton()
    {
        // Selection is cleared and one frame passes before Select, so the button is selected in a
        // later frame than the clearing.
        EventSystem.current.SetSelectedGameObject(null);
        yield return null;
        optionsButton.Select();
    }

    void SetCanvasGroupActive(bool active)
    {
        // Only interactivity and raycast blocking change; alpha is left as it is.
        canvasGroup.interactable = active;
        canvasGroup.blocksRaycasts = active;
    }

    public void OnSaveSlotSelected()
    {
        // Slot selections count only in SelectSaveFile, so extra clicks during loading are
        // ignored.
        if (titleStateMachine.CurrentState == TitleStates.SelectSaveFile)
        {
            titleStateMachine.CurrentState = TitleStates.LoadingSaveFile;
            canvasGroup.interactable = false;
        }
    }

    void WaitForPlayerStart_Enter()
    {
        // Input stays locked while the save panel reverses, then after 0.125 s the logo reverses,
        // and after 0.25 s more the prompt returns and input is reenabled.
        canvasGroup.interactable = false;
        // Kill(true) completes the previous sequence before it is replaced, so its final state is
        // applied.
        sequence?.Kill(true);

        sequence = DOTween.Sequence()
            .AppendCallback(() => { savePanelTween.DOPlayBackwards(); })
            .AppendInterval(0.125f)
            .AppendCallback(() => { logoTween.DOPlayBackwards(); })
            .AppendInterval(0.25f)
            .AppendCallback(() => {
                pressStart.SetActive(true);
                canvasGroup.interactable = true;
            });
    }

    void WaitForPlayerStart_Update()
    {
        // Input is ignored until 0.25 s after the game starts.
        if (Time.time > 0.25f)
        {
            // Cancel is checked first, so a cancel press leads to Quit rather than slot selection.
            if (input.CancelDown)
            {
                titleStateMachine.CurrentState = TitleStates.Quit;
            }
            else if (input.AnyKeyDown)
            {
                titleStateMachine.CurrentState = TitleStates.SelectSaveFile;
            }
        }
    }

    void SelectSaveFile_Enter()
    {
        // The start sound plays only if a clip is assigned.
        if (startPressedSound != null)
        {
            audioSource.clip = startPressedSound;
            audioSource.Play();
        }
        ShowSlots();
    }

    void ShowSlots()
    {
        // Hides the prompt and plays the logo forward. After 0.125 s it shows the save panel,
        // reenables input and selects the slot whose display number is 1.
        sequence?.Kill(true);

        sequence = DOTween.Sequence()
            .AppendCallback(() => { pressStart.SetActive(false); })
            .AppendCallback(() => { logoTween.DOPlayForward(); })
            .AppendInterval(0.125f)
            .AppendCallback(() =>
            {
                savePanelTween.DOPlayForward();
                canvasGroup.interactable = true;
                foreach (var item in saveSlots)
                {
                    if (item.GetDisplaySlotNumber() == 1)
                    {
                        item.GetComponent<Button>().Select();
                    }
                }
            });
    }

    void SelectSaveFile_Update()
    {
        if (Time.time > 0.25f && input.CancelDown)
        {
            // Cancel first closes options if they are open; only otherwise does it return to the
            // start prompt.
            if (optionsService.IsDisplayed)
            {
                optionsService.Hide();
            }
            else
            {
                titleStateMachine.CurrentState = TitleStates.WaitForPlayerStart;
            }
        }
    }

    void LoadingSaveFile_Enter()
    {
        // The game starts only once the camera exit transition reports that it has ended.
        Core.Get<IEventService>().Trigger(new E_CameraTransitionExit()
        {
            OnTransitionExitEnded = () => { Core.Get<ISceneService>().StartGame(); }
        });
    }

    /// <summary>
    /// Quit is a hold: entering starts the holder's exit animation, releasing cancel returns to
    /// WaitForPlayerStart, and leaving the state cancels the animation.
    /// </summary>
    void Quit_Enter()
    {
        sequence?.Kill(true);
        holder.StartExitingAnimation();
    }

    void Quit_Update()
    {
        if (input.CancelUp)
        {
            titleStateMachine.CurrentState = TitleStates.WaitForPlayerStart;
        }
    }

    void Quit_Exit()
    {
        holder.CancelAnimation();
    }
}
