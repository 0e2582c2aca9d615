/*
 * Checks that progression data is kept per save slot and survives a restart. Restart persists
 * every database and boots again, so a value reaches the next session only if it was stored. The
 * tests cover milestones, collected hints and the endings they point at, time played, prototype
 * endings and optional progression ids. They also show that milestones and prototype endings count
 * as optional ids under their own names.
 */
using System.Collections.Generic;
using System.Linq;
using Bridavia;
using UnityEngine;
using Xunit;

public class ProgressionTests : TestGame
{
    IProgressionService Progression => Core.Get<IProgressionService>();
    IOptionalProgressionService Optional => Core.Get<IOptionalProgressionService>();
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();

    void Restart()
    {
        DatabaseUtils.PersistAllDatabases();
        Boot();
    }

    [Fact]
    public void MilestonesHintsTimeAndProtoEndingsAreSavedPerSlot()
    {
        var achieved = new List<MilestoneTypes>();
        Events.Subscribe<E_MilestoneAchieved>(new GameObject("listener"), e => achieved.Add(e.milestone));
        // Slot 3 is chosen and reloaded before anything is written, so everything below lands in
        // that slot.
        Slots.CurrentSlot = 3;
        Progression.Reload();

        Progression.UnlockMilestone(MilestoneTypes.CannonUsed);
        // The second unlock of the same milestone raises no second event.
        Progression.UnlockMilestone(MilestoneTypes.CannonUsed);
        Progression.CollectHint(5);
        Progression.SetTimeAttack();
        Progression.AddTimePlaying(30f);
        Progression.AddTimePlaying(12.5f);
        Progression.UnlockProtoEnding(Proto.EndingTypes.Anvil);
        Progression.UnlockProtoEnding(Proto.EndingTypes.Dragon);
        Restart();

        Assert.Equal(new[] { MilestoneTypes.CannonUsed }, achieved);
        Assert.True(Progression.IsMilestoneUnlocked(MilestoneTypes.CannonUsed));
        // Collecting hint 5 leaves hints 0 to 6 available except 5.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 6 }, Progression.GetAvailableHints(7));
        Assert.True(Progression.HasHint(EndingTypes.PickupAnvil));
        Assert.False(Progression.HasHint(EndingTypes.CrushedByOwnStuff));
        Assert.True(Progression.IsTimeAttack());
        // Time attack keeps the time played: 30 plus 12.5 gives 42.5.
        Assert.Equal(42.5f, Progression.GetCurrentTimePlaying());
        Assert.Equal(new[] { Proto.EndingTypes.Anvil }, Progression.UnlockedProtoEndings);

        // A slot with nothing written starts empty: all seven hints, no milestone, no time attack
        // and no prototype endings.
        Slots.CurrentSlot = 4;
        Progression.Reload();
        Assert.False(Progression.IsMilestoneUnlocked(MilestoneTypes.CannonUsed));
        Assert.Equal(7, Progression.GetAvailableHints(7).Count);
        Assert.False(Progression.IsTimeAttack());
        Assert.Empty(Progression.UnlockedProtoEndings);
    }

    [Fact]
    public void TimePlayedIsKeptOnlyInTimeAttack()
    {
        Progression.AddTimePlaying(30f);
        Restart();

        // Without time attack, the 30 seconds are gone after the restart.
        Assert.Equal(0f, Progression.GetCurrentTimePlaying());
    }

    [Fact]
    public void EachHintPointsAtTheNextEndingNotYetUnlocked()
    {
        var endings = Progression.GetAllEndings();
        Progression.UnlockEnding(endings[1].endingType);
        Progression.UnlockEnding(endings[2].endingType);
        Progression.CollectHint(0);
        Progression.CollectHint(1);
        // With endings 1 and 2 unlocked, two collected hints reach endings[3] but not endings[4].
        Assert.True(Progression.HasHint(endings[3].endingType));
        Assert.False(Progression.HasHint(endings[4].endingType));

        foreach (var ending in endings.Take(100))
            Progression.UnlockEnding(ending.endingType);
        Progression.CollectHint(2);
        Progression.CollectHint(3);

        // With the first 100 endings unlocked, the later hints point at ThankYouForPlaying, and of
        // five hints only hint 4 is left to collect.
        Assert.True(Progression.HasHint(EndingTypes.ThankYouForPlaying));
        Assert.Equal(new[] { 4 }, Progression.GetAvailableHints(5));
    }

    [Fact]
    public void OptionalSetsUnlockTheirIdsAndFollowTheSlot()
    {
        Optional.Unlock("HUG_MIMIC");
        Optional.Unlock("CHICKEN_TO_THE_BARN");
        Optional.Unlock("NOT_A_SET_ID");
        Progression.UnlockMilestone(MilestoneTypes.KillAllCats);
        Progression.UnlockProtoEnding(Proto.EndingTypes.Cliff);

        Assert.True(Optional.IsUnlocked("HUG_MIMIC"));
        Assert.True(Optional.IsUnlocked("KillAllCats"));
        Assert.True(Optional.IsUnlocked("Cliff"));
        Assert.False(Optional.IsUnlocked("NOT_A_SET_ID"));
        // Four are counted: the two known ids, the milestone and the prototype ending; the unknown
        // id adds nothing.
        Assert.Equal(4, Optional.ProgressValue);

        Slots.CurrentSlot = 1;
        Progression.Reload();
        Assert.False(Optional.IsUnlocked("HUG_MIMIC"));
        Assert.False(Optional.IsUnlocked("KillAllCats"));
        Assert.False(Optional.IsUnlocked("Cliff"));
        Assert.Equal(0, Optional.ProgressValue);

        Restart();
        Slots.CurrentSlot = 0;
        Progression.Reload();
        int fromSlot = -1;
        // ProgressionValueFromSlot reports a slot's value through a callback, here 4 for slot 0
        // after the restart.
        Optional.ProgressionValueFromSlot(0, v => fromSlot = v);
        Assert.True(Optional.IsUnlocked("CHICKEN_TO_THE_BARN"));
        Assert.True(Optional.IsUnlocked("KillAllCats"));
        Assert.Equal(4, Optional.ProgressValue);
        Assert.Equal(4, fromSlot);
    }
}
