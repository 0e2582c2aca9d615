/// <summary>
/// Enums naming what can be skinned and where a skin comes from.
/// </summary>
public enum SkinnableTypes
{
    Hero
}

public enum SkinSourceType
{
    Unlockable,
    Created,
    Subscribed,
    Unsubscribed
}
