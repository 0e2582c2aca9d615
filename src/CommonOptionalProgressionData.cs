/*
 * Persists a progression set's unlocks as a list of ids stored under one save key. On init it
 * reads that list and marks each entry whose id is in it, then runs the subclass step. Each new
 * unlock is appended to the stored list. A slot's value is the sum of the values of entries found
 * in that slot's list.
 */
using System.Collections.Generic;
using Reventure.Saving;
using System;

public abstract class CommonOptionalProgressionData : OptionalProgressionSet
{
    private const string OPTIONAL_PROGRESSION_DATABASE_KEY = "optionalProgressionUnlocked";

    protected override void OnInit()
    {
        SaveSlotService.Load(OPTIONAL_PROGRESSION_DATABASE_KEY, new List<string>()).Then(
            (List<string> saved) =>
            {
                List<OptionalProgressionDataElement> elements = data.elements;

                for (int i = 0; i < elements.Count; i++)
                {
                    // Only ids that are also entries are marked, so saved ids for entries no
                    // longer in the asset are ignored.
                    if (saved.Contains(elements[i].id))
                    {
                        unlocked.Add(elements[i].id);
                    }
                }
            });

        InternalOnInit();
    }

    protected abstract void InternalOnInit();

    protected override void OnUnlocked(string id)
    {
        SaveSlotService.Load(OPTIONAL_PROGRESSION_DATABASE_KEY, new List<string>()).Then(
            (List<string> saved) => 
            {
                // This runs only for an id new to the in-memory set, because TryUnlock calls
                // OnUnlocked only when the HashSet add succeeds.
                saved.Add(id);
                SaveSlotService.Save(OPTIONAL_PROGRESSION_DATABASE_KEY, new List<string>(saved));
            });
    }

    public override void ValueFromSlot(int slot, Action<int> onValueRetrieved)
    {
        SaveSlotService.Load(slot, OPTIONAL_PROGRESSION_DATABASE_KEY, new List<string>()).Then(
            (List<string> saved) => 
            {
                int result = 0;

                // Iterating the entries, not the saved list, means a duplicate saved id counts
                // once; e.g. entries A=2 and B=3 with saved [A, A] give 2.
                foreach (var element in data.elements)
                {
                    if (saved.Contains(element.id))
                    {
                        result += element.value;
                    }
                }

                onValueRetrieved?.Invoke(result);
            });
    }

    protected override void OnPostInit()
    {
    }
}
