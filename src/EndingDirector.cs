using System;
using System.Collections;
using Bridavia;
using TMPro;
using UnityEngine;

/// <summary>
/// Director of the ending scene. It shows the ending that IEndingService loaded, with the scene's
/// other endings placed around it (itemsPerRow to a row), and its title and narration, at the
/// configuration's time scale. Once the ending's animation has completed and its delay has passed,
/// or once it is skipped where the configuration allows it, it leaves through
/// ISceneService.ExitEnding.
/// </summary>
public class EndingDirector : MonoBehaviour
{
    public static EndingDirector instance;
    public static Observable<EndingTypes> currentLoadedEnding = new Observable<EndingTypes>();

    public int itemsPerRow;

    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI narration;

    private EndingCinematicConfiguration configuration;
    private EndingBehaviour ending;
    private bool skipped;

    private void Awake()
    {
        instance = this;
        // Set before any ending's Start, where each ending takes its place around this one.
        configuration = Core.Get<IEndingService>().CinematicConfiguration;
        currentLoadedEnding.Value = configuration.ending;
    }

    private void Start()
    {
        ending = Array.Find(FindObjectsOfType<EndingBehaviour>(), e => e.endingData.endingType == configuration.ending);
        EndingData data = ending.endingData;
        title.text = data.Title;
        narration.text = data.Narration;

        if (data.changeSkinMode == ChangeSkinModes.BeforeEnding)
            Core.Get<IHeroSkinsService>().Set(data.skinToChange);

        if (configuration.skippable)
        {
            Events.Subscribe<E_SkipCinematic>(gameObject, () => skipped = true);
            Events.Trigger(new E_SetSkipButton { visible = true });
        }

        Time.timeScale = configuration.timeScale;
        StartCoroutine(Playing(data.animationDelay));
    }

    /// <summary>
    /// The delay counts from the end of the animation, on the scaled time.
    /// </summary>
    private IEnumerator Playing(float delay)
    {
        yield return new WaitUntil(() => ending.animationCompleted || skipped);

        for (float waited = 0f; waited < delay && !skipped; waited += Time.deltaTime)
            yield return null;

        Events.Trigger(new E_SetSkipButton { visible = false });
        Events.Trigger(new E_CameraTransitionExit
        {
            OnTransitionExitEnded = () =>
            {
                Time.timeScale = 1f;
                Core.Get<ISceneService>().ExitEnding();
            }
        });
    }
}
