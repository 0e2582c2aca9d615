/*
 * Stores per-slot game data in an IDataBase by prefixing each id with its slot number, and keeps a
 * last-save time per slot. Slots in a static set are not saveable: reads return the default,
 * writes are ignored, the slot reports empty, and removal succeeds without touching data. The set
 * is static, so every instance shares it. CurrentSlot is persisted and raises onSlotChange when
 * assigned, while the constructor restores it silently.
 */
using RSG;
using System;
using System.Collections.Generic;
using Bridavia;

public class SaveSlotProvider : ISaveSlotService
{
    private static readonly string MaxSlotsKey = "MaxSlots";
    private static readonly string LastSlotSelectedKey = "LastSlotSelected";
    private static readonly string LastSaveTimeKey = "LastSaveTime";
    /// <summary>
    /// For example slot 2 and id "hero" give the key "Slot_2_hero".
    /// </summary>
    private static readonly string SlotFormat = "Slot_{0}_{1}";
    private static readonly int DefaultMaxSlots = 9;

    /// <summary>
    /// This class offers no way to take a slot back out of the set, so a slot stays unsaveable for
    /// the rest of the run.
    /// </summary>
    private static readonly HashSet<int> slotsWithoutSaving = new HashSet<int>();

    private int currentSlot;
    private IDataBase dataBase;

    public event Action onSlotChange;

    public int CurrentSlot
    {
        get
        {
            return currentSlot;
        }
        set
        {
            currentSlot = value;
            dataBase.Set(LastSlotSelectedKey, currentSlot);
            onSlotChange?.Invoke();
        }
    }

    public SaveSlotProvider(IDataBase dataBase, params int[] slotsWithoutSave)
    {
        this.dataBase = dataBase;
        // The restore writes the field directly, so startup neither saves again nor raises
        // onSlotChange; with nothing stored, slot 0 is used.
        dataBase.Load(LastSlotSelectedKey, 0).Then(lastSlot => currentSlot = lastSlot);
        if (slotsWithoutSave != null)
        {
            slotsWithoutSaving.UnionWith(slotsWithoutSave);
        }
    }

    public SaveSlotProvider() : this(Core.Get<IDataBase>())
    {
    }

    public IPromise<int> GetMaxSlots()
    {
        Promise<int> result = new Promise<int>();
        dataBase.Load(MaxSlotsKey, -1).Then(maxSlots =>
        {
            // Any stored value other than 9, including -1 for a missing entry, is overwritten with
            // 9, so the promise always resolves 9.
            if (maxSlots == -1 || maxSlots != DefaultMaxSlots)
            {
                dataBase.Set(MaxSlotsKey, DefaultMaxSlots);
                result.Resolve(DefaultMaxSlots);
                return;
            }
            result.Resolve(maxSlots);
        });
        return result;
    }

    public IPromise<bool> IsSlotEmpty(int slot)
    {
        Promise<bool> result = new Promise<bool>();
        if (!IsSaveableSlotInternal(slot))
        {
            result.Resolve(true);
            return result;
        }
        // A slot counts as empty when it has no last-save time, and each Save writes that time.
        dataBase.Load(GetSlotKey(slot, LastSaveTimeKey), string.Empty).Then(saveTime =>
        {
            result.Resolve(string.IsNullOrEmpty(saveTime));
        });
        return result;
    }

    public IPromise<T> Load<T>(int slot, string id, T defaultValue = default)
    {
        if (IsSaveableSlotInternal(slot))
        {
            return dataBase.Load(GetSlotKey(slot, id), defaultValue);
        }
        else
        {
            Promise<T> promise = new Promise<T>();
            promise.Resolve(defaultValue);
            return promise;
        }
    }

    public IPromise<T> Load<T>(string id, T defaultValue = default)
    {
        return Load(CurrentSlot, id, defaultValue);
    }

    public void Save<T>(int slot, string id, T value)
    {
        if (IsSaveableSlotInternal(slot))
        {
            dataBase.Set(GetSlotKey(slot, id), value);
            // The timestamp is UTC text in the current culture; GetSlotSaveTime parses it back and
            // converts it to local time.
            dataBase.Set(GetSlotKey(slot, LastSaveTimeKey), DateTime.UtcNow.ToString());
        }
    }

    public void Save<T>(string id, T value)
    {
        Save(CurrentSlot, id, value);
    }

    public IPromise<DateTime> GetSlotSaveTime(int slot)
    {
        Promise<DateTime> result = new Promise<DateTime>();
        if (!IsSaveableSlotInternal(slot))
        {
            // Non-saveable slots resolve DateTime.MinValue after ToLocalTime, unlike the plain
            // MinValue used for an unsaved slot.
            result.Resolve(GetDefaultDate(default));
            return result;
        }

        dataBase.Load(GetSlotKey(slot, LastSaveTimeKey), default(string)).Then(saveTime =>
        {
            if (string.IsNullOrEmpty(saveTime))
            {
                result.Resolve(DateTime.MinValue);
            }
            else
            {
                result.Resolve(GetDefaultDate(saveTime));
            }
        });
        return result;
    }

    public void AddNotSaveableSlot(int slot)
    {
        slotsWithoutSaving.Add(slot);
    }

    public void SetAllNotSaveable()
    {
        // Only slot numbers 0 to 8 are marked here; higher numbers stay saveable.
        for (int index = 0; index < DefaultMaxSlots; index++)
        {
            AddNotSaveableSlot(index);
        }
    }

    public IPromise<bool> IsSaveableSlot(int slot)
    {
        Promise<bool> result = new Promise<bool>();
        result.Resolve(IsSaveableSlotInternal(slot));
        return result;
    }

    public IPromise<bool> RemoveSlot(int slot)
    {
        Promise<bool> result = new Promise<bool>();
        if (IsSaveableSlotInternal(slot))
        {
            // An empty id gives a prefix such as "Slot_1_", and its trailing underscore keeps it
            // from matching slot 10's keys such as "Slot_10_x".
            List<string> keysToRemove = dataBase.FindEntriesWith(GetSlotKey(slot, string.Empty));
            dataBase.RemoveKeys(keysToRemove);
            result.Resolve(true);
        }
        else
        {
            // Non-saveable slots also resolve true, so callers cannot tell a skipped removal from
            // a real one.
            result.Resolve(true);
        }
        return result;
    }

    private DateTime GetDefaultDate(string saveTime)
    {
        DateTime date = DateTime.MinValue;
        // On a failed parse TryParse sets date to MinValue, which is then converted like any
        // parsed time.
        DateTime.TryParse(saveTime, out date);
        return date.ToLocalTime();
    }

    private bool IsSaveableSlotInternal(int slot)
    {
        return !slotsWithoutSaving.Contains(slot);
    }

    private string GetSlotKey(int slot, string key)
    {
        return string.Format(SlotFormat, slot, key);
    }

    public IPromise<bool> HasEntry(string id)
    {
        // Neither HasEntry overload checks saveability, so a non-saveable slot is still queried in
        // the database.
        return dataBase.HasEntry(GetSlotKey(CurrentSlot, id));
    }

    public IPromise<bool> HasEntry(int slot, string id)
    {
        return dataBase.HasEntry(GetSlotKey(slot, id));
    }
}
