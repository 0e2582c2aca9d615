/// <summary>
/// Payload carrying an FTUXEventTypes value that names the event's type.
/// </summary>
public struct E_FTUX
{
    public FTUXEventTypes type;
}
