/// <summary>
/// Exposes whether it is unlocked, a localized description and an integer value.
/// </summary>
public interface IUnlockable
{
    bool Unlocked { get; }
    I2.Loc.LocalizedString DescriptionKey { get; }
    int Value { get; }
}
