/*
 * Decides whether this is the player's first play. The persisted firstTime flag defaults to true
 * and is written false once read as true. The result goes in the static State that every
 * FTUXEventSender reads. Completion is announced with E_FTUXControllerDataRetrieved. During a
 * first play, each E_FTUX event is forwarded to analytics. The controller removes itself when the
 * play is not a first one, or when the PressPlayInGallery event arrives.
 */
using UnityEngine;

public class FTUXController : MonoBehaviour
{
    #region Properties
    /// <summary>
    /// Static so FTUXEventSender instances can read it without a reference. It stays RetrievingData
    /// until the load completes.
    /// </summary>
    public static FTUXPlayerDataStates State { get; private set; }
    private IAnalyticsService analyticsService;
    private IDataBase dataBase;
    private IEventService events;
    #endregion

    #region Constants

    private const string FIRST_TIME_KEY = "firstTime";
    #endregion

    private void Awake()
    {
        analyticsService = Bridavia.Core.Get<IAnalyticsService>();
        dataBase = Bridavia.Core.Get<IDataBase>();
        events = Bridavia.Core.Get<IEventService>();
    }


    private void Start()
    {
        State = FTUXPlayerDataStates.RetrievingData;
        // Storing false right away means only the first session ever counts as the first play.
        dataBase.Load<bool>(FIRST_TIME_KEY, true).Done(firstTime =>
        {
            if (firstTime)
            {
                State = FTUXPlayerDataStates.FirstTime;
                dataBase.Set(FIRST_TIME_KEY, false);
                SendEvent(FTUXEventTypes.StartGame);
            }
            else
            {
                State = FTUXPlayerDataStates.NotFirstTime;
                Destroy(this);
            }

            // Raised on both branches, so senders waiting on RetrievingData always get an update.
            events.Trigger(new E_FTUXControllerDataRetrieved());
        });

        events.Subscribe<E_FTUX>(gameObject, FTUXEventHandler);
    }

    private void FTUXEventHandler(E_FTUX e)
    {
        // The subscription outlives the removed component, so it forwards only during a first play.
        if (State != FTUXPlayerDataStates.FirstTime)
            return;
        SendEvent(e.type, e.type == FTUXEventTypes.PressPlayInGallery);
    }

    private void SendEvent(FTUXEventTypes type, bool endFTUX = false)
    {
        analyticsService.SendFTUXEvent(type.ToString());
        if (endFTUX)
        {
            State = FTUXPlayerDataStates.NotFirstTime;
            // Destroy removes only this component and leaves the game object in place.
            Destroy(this);
        }
    }
}
