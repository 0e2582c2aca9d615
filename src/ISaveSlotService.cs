/*
 * Declares asynchronous per-slot storage: loads, slot queries and removal answer through RSG
 * promises, while saves and marking slots not saveable return at once with no result.
 */
using System;
using RSG;

/// <summary>
/// Per-slot storage over the main database; the calls without a slot use CurrentSlot.
/// </summary>
public interface ISaveSlotService
{
    event Action onSlotChange;
    int CurrentSlot { get; set; }

    IPromise<int> GetMaxSlots();
    IPromise<bool> IsSlotEmpty(int slot);
    /// <summary>
    /// When no defaultValue is passed, it is default(T): null for reference types, zero or false
    /// for value types.
    /// </summary>
    IPromise<T> Load<T>(int slot, string id, T defaultValue = default);
    IPromise<T> Load<T>(string id, T defaultValue = default);
    void Save<T>(int slot, string id, T value);
    void Save<T>(string id, T value);
    IPromise<DateTime> GetSlotSaveTime(int slot);
    void AddNotSaveableSlot(int slot);
    void SetAllNotSaveable();
    IPromise<bool> IsSaveableSlot(int slot);
    IPromise<bool> RemoveSlot(int slot);
    IPromise<bool> HasEntry(string id);
    IPromise<bool> HasEntry(int slot, string id);
}
