/// <summary>
/// Payload carrying the RaffleMode that is now in effect.
/// </summary>
public struct E_RaffleModeChanged
{
    public RaffleMode mode;
}
