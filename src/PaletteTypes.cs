/// <summary>
/// Names the colour palettes; Default is zero, so unset fields read Default.
/// </summary>
public enum PaletteTypes
{
    Default,
    GreenBoy,
    Spectre,
    Outline,
    Pala8,
    Upwell
}
