using System;

/// <summary>
/// Holds while the hero carries the item (or, with carried false, while he does not).
/// </summary>
[Serializable]
public class ItemRequirement : ITriggerRequirement
{
    public ItemTypes item;
    public bool carried = true;

    public bool CheckRequirement() => Hero.instance != null && Hero.instance.HasItem(item) == carried;

    public void Log(bool debug)
    {
        string state = $"ItemRequirement {item} carried={carried}: {CheckRequirement()}";
        if (debug) Bridavia.Core.Log.Debug(state);
        else Bridavia.Core.Log.Info(state);
    }
}
