/// <summary>
/// Payload flag setting whether the skip button is visible.
/// </summary>
public struct E_SetSkipButton
{
    public bool visible;
}
