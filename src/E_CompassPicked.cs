/// <summary>
/// Payload flag telling whether the compass has been picked up.
/// </summary>
public struct E_CompassPicked
{
    public bool picked;
}
