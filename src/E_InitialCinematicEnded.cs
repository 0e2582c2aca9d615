/// <summary>
/// Raised when the opening cinematic of a run has ended.
/// </summary>
public struct E_InitialCinematicEnded
{
}
