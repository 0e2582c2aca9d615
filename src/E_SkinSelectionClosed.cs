/// <summary>
/// Raised when the character selection panel hides.
/// </summary>
public struct E_SkinSelectionClosed
{
}
