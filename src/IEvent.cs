/// <summary>
/// Marks an event payload, so a payload type can be chosen as data (AlterWithEvent keeps one).
/// </summary>
public interface IEvent
{
}
