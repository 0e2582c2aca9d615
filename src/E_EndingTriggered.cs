/// <summary>
/// Payload naming which ending type was triggered.
/// </summary>
public struct E_EndingTriggered
{
    public EndingTypes ending;
}
