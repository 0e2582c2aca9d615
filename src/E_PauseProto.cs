/// <summary>
/// Payload flag asking the prototype to pause or to resume.
/// </summary>
public struct E_PauseProto
{
    public bool pause;
}
