/*
 * Loads every OptionalProgressionSet asset from resources and treats them as one collection.
 * Lookups and unlocks go through the sets in list order, and the progress value sums each set's
 * unlocked values. All sets are re-initialized at construction, on a save slot change, and when
 * progression reloads. A successful unlock first raises the progression value-changed event, then
 * OnOptionalProgressionUnlocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OptionalProgressionProvider : IOptionalProgressionService
{
    public event Action<string> OnOptionalProgressionUnlocked;

    private readonly List<OptionalProgressionSet> data;

    public int ProgressValue => CountProgressValue();

    public OptionalProgressionProvider()
    {
        data = new List<OptionalProgressionSet>(ResourcesUtils.LoadAll<OptionalProgressionSet>());

        ProcessData();


        Bridavia.Core.Get<ISaveSlotService>().onSlotChange += ProcessData;
        // The legacy and prototype sets copy progression, which reloads after the slot changes.
        Bridavia.Core.Get<IProgressionService>().onProgressionLoaded += ProcessData;

    }

    public void ProgressionValueFromSlot(int slot, Action<int> onRetrieved)
    {
        // Callbacks may arrive in any order. The total is reported when the count of arrived
        // callbacks reaches data.Count, so with no sets onRetrieved is never called.
        int total = 0;
        int count = 0;

        for (int i = 0; i < data.Count; i++)
        {
            data[i].ValueFromSlot(slot, (int value) =>
            {
                total += value;

                if (++count == data.Count)
                {
                    onRetrieved?.Invoke(total);
                }
            });
        }
    }

    public bool IsUnlocked(string id)
    {
        bool result = false;
        for (int i = 0; i < data.Count; i++)
        {
            result |= data[i].IsUnlocked(id);
            if (result)
            {
                break;
            }
        }

        return result;
    }

    public void Unlock(string id)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Stops at the first set holding the id. TryUnlock returns true for any id in that
            // set, even one already unlocked, so both events fire on repeats too.
            if (data[i].TryUnlock(id))
            {
                Bridavia.Core.Get<IProgressionService>().TriggerProgressionValueChanged();

                OnOptionalProgressionUnlocked?.Invoke(id);
                break;
            }
        }
    }

    private void ProcessData()
    {
        for (int i = 0; i < data.Count; i++)
        {
            data[i].Init();
        }
    }

    private int CountProgressValue()
    {
        int result = 0;
        for (int i = 0; i < data.Count; i++)
        {
            result += data[i].TotalUnlocked;
        }

        return result;
    }
}
