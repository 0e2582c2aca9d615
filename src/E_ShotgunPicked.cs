/// <summary>
/// No fields: every value is the same, so only the type matters.
/// </summary>
public struct E_ShotgunPicked
{
}
