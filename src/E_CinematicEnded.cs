/// <summary>
/// Raised when a cinematic has run its last step.
/// </summary>
public struct E_CinematicEnded
{
}
