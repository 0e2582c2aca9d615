/// <summary>
/// Raised when a narration has left the screen.
/// </summary>
public struct E_NarrationFinished
{
}
