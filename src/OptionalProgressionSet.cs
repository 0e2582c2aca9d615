/*
 * Defines the progression entry, which is equal to another by id alone, and the base for sets that
 * hold entries and the unlocked ids in memory. Init clears the unlocked ids, lets the subclass
 * fill entries or unlocks, rebuilds an id-to-value map from the entries, then runs the subclass
 * post step. Totals and post-init unlocks therefore see the final entry list. TryUnlock accepts
 * only ids found among the entries and notifies the subclass once per newly unlocked id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Reventure.Saving;

[Serializable]
public struct OptionalProgressionDataElement
{
    public string id;
    public int value;

    /// <summary>
    /// The value is ignored, so a lookup built with just an id matches a stored entry.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is OptionalProgressionDataElement)
        {
            OptionalProgressionDataElement typed = (OptionalProgressionDataElement)obj;
            return id == typed.id;
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Hashes only the id, in step with Equals.
        var hashCode = -1304145494;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(id);
        return hashCode;
    }
}

public abstract class OptionalProgressionSet : ScriptableObject
{
    public OptionalProgressionData data;

    protected readonly HashSet<string> unlocked = new HashSet<string>();

    private Dictionary<string, int> dataDictionary;

    public abstract void ValueFromSlot(int slot, Action<int> onValueRetrieved);

    public int TotalUnlocked => SumUnlocked();

    /// <summary>
    /// Unlocked ids without an entry add nothing; e.g. entries A=1 and B=3 with A and C unlocked
    /// give 1.
    /// </summary>
    private int SumUnlocked()
    {
        int result = 0;
        int value;
        foreach (var element in unlocked)
        {
            if (dataDictionary.TryGetValue(element, out value))
            {
                result += value;
            }
        }

        return result;
    }

    protected ISaveSlotService SaveSlotService => Bridavia.Core.Get<ISaveSlotService>();

    public bool IsUnlocked(string id) => unlocked.Contains(id);

    public bool TryUnlock(string id)
    {
        // Matches by id through the Equals override; this is a linear search over the entries.
        bool result = data.elements.Contains(new OptionalProgressionDataElement { id = id });
        if (result)
        {
            if (unlocked.Add(id))
            {
                OnUnlocked(id);
            }
        }

        return result;
    }
    
    public void Init()
    {
        unlocked.Clear();
        OnInit();
        FillDataDictionary();
        OnPostInit();
    }

    private void FillDataDictionary()
    {
        dataDictionary = new Dictionary<string, int>();

        for (int i = 0; i < data.elements.Count; i++)
        {
            OptionalProgressionDataElement element = data.elements[i];
            // Two entries with the same id make Add throw.
            dataDictionary.Add(element.id, element.value);
        }
    }

    protected abstract void OnInit();

    protected abstract void OnPostInit();

    protected abstract void OnUnlocked(string id);
}
