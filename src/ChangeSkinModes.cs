/// <summary>
/// When a skin change applies: never, before an ending, on new game or on load screen.
/// </summary>
public enum ChangeSkinModes
{
    None,
    BeforeEnding,
    OnNewGame,
    OnLoadScreen
}
