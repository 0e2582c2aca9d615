/// <summary>
/// Contract exposing the current event's name, whether events are enabled, and whether one is
/// active.
/// </summary>
public interface IGameEventService
{
    string currentEvent { get; }

    bool enabled { get; set; }

    bool hasEventActive { get; }
}
