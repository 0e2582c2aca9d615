/*
 * Base for components that raise FTUX events. It checks FTUXController.State at Start. A
 * NotFirstTime state disables the component. A RetrievingData state subscribes for the retrieval
 * notice. SendEvent triggers E_FTUX at once during a first play. While data is still loading, it
 * keeps one pending event and fires it when the notice reports a first play. Otherwise the event
 * is dropped.
 */
using UnityEngine;

public abstract class FTUXEventSender : MonoBehaviour
{
    #region Properties
    private IEventService eventService;
    /// <summary>
    /// Holds at most one pending send. A second SendEvent during loading replaces the first.
    /// </summary>
    private System.Action onRetrievedData;
    #endregion

    #region Monobehaviour

    protected virtual void Awake()
    {
        eventService = Bridavia.Core.Get<IEventService>();
    }
    protected virtual void Start()
    {
        CheckControllerState();
    }
    #endregion

    private void CheckControllerState(bool again = false)
    {
        switch (FTUXController.State)
        {
            case FTUXPlayerDataStates.NotFirstTime:
                // Disabling does not block SendEvent, which checks State on its own and drops the
                // event.
                enabled = false;
                break;
            case FTUXPlayerDataStates.FirstTime:
                // again is true only on the retrieval notice, so a pending event fires once the
                // first play is confirmed.
                if (again)
                {
                    if (onRetrievedData != null)
                        onRetrievedData();

                }
                break;

            case FTUXPlayerDataStates.RetrievingData:
                
                eventService.Subscribe<E_FTUXControllerDataRetrieved>(gameObject, ControllerStateUpdated);
                break;

        }
    }
    private void ControllerStateUpdated(E_FTUXControllerDataRetrieved e)
    {
        CheckControllerState(true);
    }

    protected void SendEvent(FTUXEventTypes type)
    {
        // Queued rather than sent, because the controller might still find the play is not a first
        // one.
        if (FTUXController.State == FTUXPlayerDataStates.RetrievingData)
        {
            onRetrievedData = () => Trigger(type);
        }
        else if (FTUXController.State == FTUXPlayerDataStates.FirstTime)
        {
            Trigger(type);
        }
    }

    private void Trigger(FTUXEventTypes type)
    {
        eventService.Trigger(new E_FTUX { type = type });
    }
}
