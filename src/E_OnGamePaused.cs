/// <summary>
/// Raised when the game is paused.
/// </summary>
public struct E_OnGamePaused
{
}
