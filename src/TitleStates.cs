/// <summary>
/// Title screen states, from waiting for start through save selection to quitting.
/// </summary>
public enum TitleStates
{
    None,
    WaitForPlayerStart,
    SelectSaveFile,
    LoadingSaveFile,
    QuitWarning,
    Quit
}
