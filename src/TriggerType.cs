/// <summary>
/// Two trigger kinds, enter and exit or stay; EnterAndExit is the default.
/// </summary>
public enum TriggerType
{
    EnterAndExit,    Stay
}
