using System;

/// <summary>
/// Holds while the ending is unlocked (or, with unlocked false, while it is still locked).
/// </summary>
[Serializable]
public class EndingRequirement : ITriggerRequirement
{
    public EndingTypes ending;
    public bool unlocked = true;

    public bool CheckRequirement() => Bridavia.Core.Get<IProgressionService>().IsEndingUnlocked(ending) == unlocked;

    public void Log(bool debug)
    {
        string state = $"EndingRequirement {ending} unlocked={unlocked}: {CheckRequirement()}";
        if (debug) Bridavia.Core.Log.Debug(state);
        else Bridavia.Core.Log.Info(state);
    }
}
