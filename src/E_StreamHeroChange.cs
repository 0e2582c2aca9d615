/// <summary>
/// Payload naming the username of the new stream hero.
/// </summary>
public struct E_StreamHeroChange
{
    public string username;
}
