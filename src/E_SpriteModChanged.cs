/// <summary>
/// Payload naming the new sprite mod and whether it is the default.
/// </summary>
public struct E_SpriteModChanged
{
    public string mod;
    public bool isDefault;
}
