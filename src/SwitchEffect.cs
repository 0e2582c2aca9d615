/// <summary>
/// Visual switch effects; None, value zero, is the unset default.
/// </summary>
public enum SwitchEffect
{
    None,
    VerticalFlip,
    Squash
}
