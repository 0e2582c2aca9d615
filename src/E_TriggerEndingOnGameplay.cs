/// <summary>
/// Payload naming an ending to trigger in gameplay, after a delay.
/// </summary>
public struct E_TriggerEndingOnGameplay
{
    public EndingTypes ending;
    public float delay;
}
