/// <summary>
/// Asks the playing cinematic to skip to its end, behind an exit transition.
/// </summary>
public struct E_SkipCinematic
{
}
