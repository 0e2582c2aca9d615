/// <summary>
/// Payload flag switching the streamer UI on or off.
/// </summary>
public struct E_SwitchStreamerUI
{
    public bool active;
}
