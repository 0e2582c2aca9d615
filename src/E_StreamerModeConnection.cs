/// <summary>
/// Payload flag telling whether streamer mode is connected.
/// </summary>
public struct E_StreamerModeConnection
{
    public bool connected;
}
