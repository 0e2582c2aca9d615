/// <summary>
/// Payload for returning to gameplay, flagging whether a counter is decreased.
/// </summary>
public struct E_GoToGameplayFromLifeScene
{
    public bool decreaseCounter;
}
