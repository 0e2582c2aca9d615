/// <summary>
/// Hides the narration on screen at once.
/// </summary>
public struct E_VanishNarration
{
}
