/// <summary>
/// Payload flag telling whether pausing is currently available.
/// </summary>
public struct E_PauseAvailabilityChanged
{
    public bool available;
}
