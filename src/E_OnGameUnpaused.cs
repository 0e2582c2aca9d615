/// <summary>
/// Raised when the game is unpaused.
/// </summary>
public struct E_OnGameUnpaused
{
}
