/// <summary>
/// Cannon kinds by location; Undefined is the default zero value.
/// </summary>
public enum CannonType
{
    Undefined,
    Beach,
    Town,
    Castle
}
