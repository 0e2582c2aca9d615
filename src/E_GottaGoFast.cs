/// <summary>
/// Raised by the speed cheat.
/// </summary>
public struct E_GottaGoFast
{
}
