/*
 * Contract for optional progression unlocked by string id, with a progress value, a per-slot
 * lookup through a callback, and an unlock event.
 */
using System;

public interface IOptionalProgressionService
{
    event Action<string> OnOptionalProgressionUnlocked;
    int ProgressValue { get; }

    void ProgressionValueFromSlot( int slot, Action<int> onRetrieved);
    bool IsUnlocked( string id );
    void Unlock( string id );
}
