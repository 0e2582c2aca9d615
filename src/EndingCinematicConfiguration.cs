/// <summary>
/// How an ending is shown: which one, whether its cinematic can be skipped, and the time scale its
/// texts are read at (set from the slot's text speed when the ending loads).
/// </summary>
public class EndingCinematicConfiguration
{
    public EndingTypes ending;
    public bool skippable;
    public float timeScale = 1f;
}
