using Bridavia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause of a run, an object of the gameplay scene and the twin of Proto.PauseController. The
/// pause button opens it unless the run's director has the pause disabled (cinematics) or blocked
/// (an ending loading); while it is open game time stops and the music goes through the low-pass
/// filter. From it the player continues, opens the options or leaves the run.
/// </summary>
public class PauseController : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private GameObject structure;
    [SerializeField] private Button continueButton, optionsButton, exitButton;
    [SerializeField] private PauseProgressionInfoController progressionInfo;

    private bool pause;
    private IInputService input;
    private IOptionsService options;

    public bool Paused => pause;

    private static bool Available => !GameplayDirector.instance.PauseDisabled && !GameplayDirector.instance.PauseBlocked;

    private void Awake()
    {
        input = Core.Get<IInputService>();
        options = Core.Get<IOptionsService>();
        continueButton.onClick.AddListener(Continue);
        optionsButton.onClick.AddListener(DisplayOptions);
        exitButton.onClick.AddListener(ExitGameplay);
        // Closing the options gives input back to the pause and refocuses the options button.
        Events.Subscribe<E_OnOptionsClosed>(gameObject, () =>
        {
            SetCanvasGroupActive(true);
            optionsButton.Select();
        });
    }

    /// <summary>
    /// While paused the pause button closes the options if they are open, otherwise it continues.
    /// </summary>
    private void Update()
    {
        if (!input.PauseDown)
        {
            return;
        }
        if (!pause)
        {
            if (Available)
            {
                SetPause();
            }
        }
        else if (options.IsDisplayed)
        {
            options.Hide();
        }
        else
        {
            Continue();
        }
    }

    private void SetPause()
    {
        PlatformerPro.TimeManager.Instance.Pause(true);
        MusicDirector.LowPassFilter();
        structure.SetActive(true);
        SetCanvasGroupActive(true);
        continueButton.Select();
        progressionInfo.Refresh();
        Events.Trigger(new E_OnGamePaused());
        pause = true;
    }

    private void Continue()
    {
        pause = false;
        PlatformerPro.TimeManager.Instance.UnPause(true);
        MusicDirector.LowPassFilter(false);
        SetCanvasGroupActive(false);
        structure.SetActive(false);
        Events.Trigger(new E_OnGameUnpaused());
    }

    private void DisplayOptions()
    {
        options.DisplayOptions();
        SetCanvasGroupActive(false);
    }

    /// <summary>
    /// Time comes back before the run is left, so the next scene does not start paused.
    /// </summary>
    private void ExitGameplay()
    {
        Continue();
        Core.Get<ISceneService>().ExitGameplay();
    }

    private void SetCanvasGroupActive(bool active)
    {
        canvasGroup.interactable = active;
        canvasGroup.blocksRaycasts = active;
    }
}
