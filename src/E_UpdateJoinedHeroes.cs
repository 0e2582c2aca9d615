/// <summary>
/// Payload carrying the array of joined hero names.
/// </summary>
public struct E_UpdateJoinedHeroes
{
    public string[] joinedHeroes;
}
