/// <summary>
/// States a cell can be in; Undefined is the default zero value.
/// </summary>
public enum CellStatus
{
    Undefined,
    Unlocked,
    Hint,
    Locked,
    ComingSoon
}
