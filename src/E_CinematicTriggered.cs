/// <summary>
/// Raised when a cinematic starts playing.
/// </summary>
public struct E_CinematicTriggered
{
}
