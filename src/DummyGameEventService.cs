/// <summary>
/// Game event service with no event: the name is empty, it is always disabled, and setting enabled
/// does nothing.
/// </summary>
public class DummyGameEventService : IGameEventService
{
    public string currentEvent => "";

    public bool enabled 
    { 
        get => false; 
        set {; }
    }

    public bool hasEventActive => false;
}
