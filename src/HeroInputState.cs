/// <summary>
/// Input states for the hero: enabled, disabled or blocked.
/// </summary>
public enum HeroInputState
{
    Enabled,
    Disabled,
    Blocked
}
