/// <summary>
/// Three responses to a true check: display, hide or destroy.
/// </summary>
public enum ProgressAlterationType
{
    DisplayIfTrue,
    HideIfTrue,
    DestroyIfTrue
}
