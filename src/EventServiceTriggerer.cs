using Sirenix.OdinInspector;
using Sirenix.Serialization;

/// <summary>
/// Triggers its serialized event (a camera shake, for instance) through the event service, under
/// the event's own type, each time TriggerEvent is called.
/// </summary>
public class EventServiceTriggerer : SerializedMonoBehaviour
{
    [OdinSerialize] private object eventToTrigger;

    public void TriggerEvent()
    {
        Events.Trigger((dynamic)eventToTrigger);
    }
}
