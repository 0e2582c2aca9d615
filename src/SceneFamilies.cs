/// <summary>
/// Two scene groups, main and prototype; Main is the default.
/// </summary>
public enum SceneFamilies
{
    Main,
    Prototype
}
