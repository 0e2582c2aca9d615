/*
 * Covers the slot service's per-slot bookkeeping. The chosen slot survives a persist and Boot, and
 * it announces the change once. Queries and removal act only on the slot they name, and a slot
 * marked not saveable keeps nothing.
 */
using System;
using Bridavia;
using Xunit;

public class SaveSlotTests : TestGame
{
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();

    [Fact]
    public void ChoosingASlotIsRememberedAndAnnounced()
    {
        int changes = 0;
        Slots.onSlotChange += () => changes++;

        Slots.CurrentSlot = 2;
        DatabaseUtils.PersistAllDatabases();
        Boot();

        // Exactly one change is expected, the one made by the assignment before Boot.
        Assert.Equal(1, changes);
        Assert.Equal(2, Slots.CurrentSlot);
    }

    [Fact]
    public void SlotQueriesAndRemovalTouchOnlyThatSlot()
    {
        Slots.Save(2, "gems", 7);
        Slots.Save(3, "gems", 9);

        Assert.False(Value(Slots.IsSlotEmpty(2)));
        Assert.True(Value(Slots.IsSlotEmpty(4)));
        // A slot that was written reports a save time within the last minute, and a slot never
        // written reports DateTime.MinValue.
        Assert.True((DateTime.Now - Value(Slots.GetSlotSaveTime(2))).TotalMinutes < 1);
        Assert.Equal(DateTime.MinValue, Value(Slots.GetSlotSaveTime(4)));

        Value(Slots.RemoveSlot(2));

        Assert.True(Value(Slots.IsSlotEmpty(2)));
        Assert.Equal(0, Value(Slots.Load(2, "gems", 0)));
        Assert.Equal(9, Value(Slots.Load(3, "gems", 0)));
    }

    [Fact]
    public void ASlotMadeNotSaveableSavesNothing()
    {
        Slots.AddNotSaveableSlot(8);

        // After the AddNotSaveableSlot call this save is dropped, so the load falls back to 0 and
        // the slot reads as empty.
        Slots.Save(8, "gems", 7);

        Assert.Equal(0, Value(Slots.Load(8, "gems", 0)));
        Assert.False(Value(Slots.HasEntry(8, "gems")));
        Assert.True(Value(Slots.IsSlotEmpty(8)));
    }
}
