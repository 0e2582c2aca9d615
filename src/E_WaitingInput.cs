/// <summary>
/// Raised when a cinematic stops until the player presses something.
/// </summary>
public struct E_WaitingInput
{
}
