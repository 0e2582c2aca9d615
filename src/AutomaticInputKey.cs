/// <summary>
/// Keys that can be pressed automatically; None means no key.
/// </summary>
public enum AutomaticInputKey
{
    None,
    Left,
    Right,
    Up,
    Down,
    Jump,
    Action,
    Run
}
