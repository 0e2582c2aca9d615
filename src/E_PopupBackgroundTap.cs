/// <summary>
/// Raised by a tap on the popup background; the visible popup closes on it.
/// </summary>
public struct E_PopupBackgroundTap
{
}
