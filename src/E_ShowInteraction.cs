/// <summary>
/// Shows the interaction prompt of the narration on screen.
/// </summary>
public struct E_ShowInteraction
{
}
