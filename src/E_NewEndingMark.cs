/// <summary>
/// Payload carrying the EndingPositionMarker for a new ending mark.
/// </summary>
public struct E_NewEndingMark
{
    public EndingPositionMarker marker;
}
