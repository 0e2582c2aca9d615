/// <summary>
/// Audio groups for volume control: master, sound effects and music.
/// </summary>
public enum AudioGroups
{
    Master,
    FX,
    Music
}
