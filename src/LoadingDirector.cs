/*
 * Prepares the loading screen. It fires an FTUX event if that component is present, and applies
 * the skin from the last unlocked ending when the conditions hold. It then starts LoadingScreen
 * with a base delay scaled by progression.
 */
using UnityEngine;

[RequireComponent(typeof(LoadingScreen))]
public class LoadingDirector : MonoBehaviour
{
    public float minimumLoadTime = 5;

    public AnimationCurve loadingDelayProgression;

    private IProgressionService progressionService;

    private LoadingScreen loadingScreen;

    void Start ()
    {
        GetComponent<FTUXComponent>()?.TriggerEvent();

        // Must run before StartToLoad, because it is where progressionService is assigned.
        ApplyPreviousEndSettings();

        StartToLoad();
    }

    private void StartToLoad ()
    {
        loadingScreen = GetComponent<LoadingScreen>();
        // Progression is divided by 100 before it is read from the curve: a value of 50 reads the
        // curve at 0.5, and a curve value of 0.4 with minimumLoadTime 5 gives a 2 s base delay.
        loadingScreen.baseDelay = loadingDelayProgression.Evaluate(progressionService.ProgressionValue / 100f) * minimumLoadTime;
        loadingScreen.StartLoading();
    }

    private void ApplyPreviousEndSettings()
    {
        progressionService = Bridavia.Core.Get<IProgressionService>();

        IHeroSkinsService skinSelector = Bridavia.Core.Get<IHeroSkinsService>();

        ISessionService session = Bridavia.Core.Get<ISessionService>();

        EndingData lastEnding = progressionService.EndingUnlockedInLastRun;

        if (IsValidToSet(session, lastEnding))
        {
            skinSelector.Set(lastEnding.skinToChange);
        }
    }

    private bool IsValidToSet (ISessionService session, EndingData lastEnding)
    {
        // All three must hold: the previous scene is not the main gallery, the ending's initial
        // text is unread, and the ending asks for the skin change on the load screen.
        return !Bridavia.Core.Get<ISceneService>().PreviousScene.HasSame(SceneTypes.Galery, SceneFamilies.Main)
            && !session.IsInitialTextReaded(lastEnding.endingType)
            && lastEnding.changeSkinMode == ChangeSkinModes.OnLoadScreen;
    }
}
