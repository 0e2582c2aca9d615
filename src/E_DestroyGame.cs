/// <summary>
/// Raised when the game itself is destroyed: the screen shakes, zooms and flashes white.
/// </summary>
public struct E_DestroyGame
{
}
