/*
 * Sends the inspector-chosen FTUX event once at most through the base sender.
 */
using UnityEngine;

public class FTUXComponent : FTUXEventSender
{
    [SerializeField]
    private FTUXEventTypes eventType;

    private bool triggered = false;

    public void TriggerEvent()
    {
        if (!triggered)
        {
            SendEvent(eventType);
            // Set even when the base sender drops the event outside a first play, so later calls
            // never resend.
            triggered = true;
        }
    }
}
