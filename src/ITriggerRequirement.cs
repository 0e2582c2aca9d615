/// <summary>
/// A checkable condition that can also log itself, given a debug flag.
/// </summary>
public interface ITriggerRequirement
{
    bool CheckRequirement();
    void Log(bool debug);
}
