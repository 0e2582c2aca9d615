using System.Collections;
using System.Collections.Generic;
using Bridavia;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Directs a run in the gameplay scene: times it, starts it at the respawn point a whistle
/// pedestal saved (or else with the initial cinematic), keeps the run's flags (pause, disabled endings, fairy massacre count, dark
/// stone) and ends it by launching an ending through IEndingService.
/// </summary>
public class GameplayDirector : MonoBehaviour
{
    public static GameplayDirector instance;

    public bool PauseBlocked;
    public bool PauseDisabled;
    public List<EndingTypes> disabledEndings = new List<EndingTypes>();
    public int currentFairyMassacreCount;
    public int fairyMassacreThreeshold = 10;
    public bool isDarkStoneDestroyed;

    [SerializeField] private CameraZoneController cameraZone;

    private Chronometer chronometer;
    private bool endingLaunched;

    public CameraZoneController CameraZone => cameraZone;

    /// <summary>
    /// Seconds played in the current run; 0 outside gameplay.
    /// </summary>
    public static float CurrentRunTime => instance != null ? instance.chronometer.TimeElapsed : 0f;

    private void Awake()
    {
        instance = this;
        chronometer = new Chronometer(false, true);
        Events.Subscribe<E_TriggerEndingOnGameplay>(gameObject, e => LoadEnding(e.ending, e.delay));
    }

    private void Start()
    {
        ISessionService session = Core.Get<ISessionService>();
        session.AddRun();
        ApplyPreviousEndSettings(session);
        if (session.HasRespawn())
        {
            Respawn(session);
        }
        else
        {
            StartCoroutine(TriggerInitialCinematic());
        }
    }

    /// <summary>
    /// The first run after an ending, while its intro text is unread, takes the skin the ending
    /// gives on a new game and the name it gives on the next run.
    /// </summary>
    private void ApplyPreviousEndSettings(ISessionService session)
    {
        EndingData lastEnding = Core.Get<IProgressionService>().EndingUnlockedInLastRun;
        if (session.IsInitialTextReaded(lastEnding.endingType))
            return;

        if (lastEnding.changeSkinMode == ChangeSkinModes.OnNewGame)
            Core.Get<IHeroSkinsService>().Set(lastEnding.skinToChange);
        if (lastEnding.overrideName)
            Core.Get<ILocalizationParametersService>().SetPrefixKey(LocalizationParameterKeys.hero, lastEnding.keyToRenameOnNextRun);
    }

    /// <summary>
    /// A run that does not respawn opens with the initial cinematic, once every object of the scene
    /// has started.
    /// </summary>
    private IEnumerator TriggerInitialCinematic()
    {
        yield return null;
        Events.Trigger(new E_TriggerInitialCinematic());
    }

    /// <summary>
    /// Puts the hero at the saved point with the items he carried there, takes away the tiles and
    /// boulders already removed, breaks the pedestals used before and lights the saved one.
    /// </summary>
    private void Respawn(ISessionService session)
    {
        RespawnState respawn = session.GetRespawn();
        Hero.instance.transform.position = respawn.point;
        foreach (ItemTypes item in respawn.items)
        {
            Events.Trigger(new E_SetItemPicked { item = item });
        }
        TilemapManager.RemoveTiles(respawn.removedTiles);
        BoulderManager.RemoveBoulders(respawn.removedBoulders);
        PedestalManager.SetBrokenPedestals(session.GetRespawnsUsed());
        session.SetRespawnUsed(respawn.respawnId);
        Events.Trigger(new E_WhistlePedestalActivated { id = respawn.respawnId, playSound = false });
        Events.Trigger(new E_TriggerRespawnCinematic());
    }

    /// <summary>
    /// The next run starts here, with what the hero and the level hold now.
    /// </summary>
    public static void SetRespawnPoint(Vector3 point, int id)
    {
        Core.Get<ISessionService>().SetRespawn(new RespawnState
        {
            point = point,
            respawnId = id,
            items = Hero.instance.currentItems.ConvertAll(item => item.ItemType),
            removedTiles = TilemapManager.GetCurrentRemovedTiles(),
            removedBoulders = BoulderManager.GetCurrentRemovedBoulders()
        });
    }

    /// <summary>
    /// Ends the run with the ending after the delay. A disabled ending does not launch, and only
    /// the first ending of a run does.
    /// </summary>
    public static void LoadEnding(EndingTypes ending, float delay = 0f)
    {
        if (instance.disabledEndings.Contains(ending))
        {
            Debug.Log("Ending disabled for this run: " + ending);
            return;
        }
        if (instance.endingLaunched)
        {
            return;
        }
        instance.endingLaunched = true;
        instance.PauseBlocked = true;

        DOTween.Sequence().AppendInterval(delay).AppendCallback(() =>
        {
            // The run's time joins the time played that the slot keeps.
            Core.Get<IProgressionService>().AddTimePlaying(CurrentRunTime);
            // An ending already unlocked can be skipped.
            Core.Get<IEndingService>().FinalizeRun(CurrentRunTime, new EndingCinematicConfiguration { ending = ending, skippable = Core.Get<IProgressionService>().IsEndingUnlocked(ending) });
        });
    }
}
