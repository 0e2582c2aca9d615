/// <summary>
/// Payload flag telling whether the map has been picked up.
/// </summary>
public struct E_MapPicked
{
    public bool picked;
}
