/// <summary>
/// The build modes a requirement can ask for; the tag is stored in the database.
/// </summary>
public class BuildModeRequirement
{
    public enum ModeTags
    {
        ArcadeMode
    }
}
