/// <summary>
/// Font styles to choose from: the default one or an outlined one.
/// </summary>
public enum FontType
{
    Default,
    Outline
}
