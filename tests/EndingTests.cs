/*
 * Checks the ending flow end to end. Finalizing a run raises the ending event, moves to the ending
 * scene, records the ending in the current save slot and sends one analytics event the first time
 * an ending is unlocked. Endings load as a numbered list, and each save slot keeps its own
 * unlocked list across a persisted reboot. Optional progress only adds to the progression value
 * once all the first endings are unlocked. Services are reached through Core, and time moves only
 * when Engine.Frame is called.
 */
using System.Collections.Generic;
using System.Linq;
using Bridavia;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

public class EndingTests : TestGame
{
    /// <summary>
    /// Looked up through Core on every access rather than stored, so after Boot() the property
    /// returns whatever instance Core then holds.
    /// </summary>
    IProgressionService Progression => Core.Get<IProgressionService>();
    ISaveSlotService Slots => Core.Get<ISaveSlotService>();

    /// <summary>A gameplay scene: the hero, and a camera that ends its exit transition at once.</summary>
    void PlayGameplay()
    {
        Core.Get<ISceneService>().GoToGameplay();
        // One frame runs after the scene request so the hero and camera are created after the
        // switch to gameplay.
        Engine.Frame();
        new GameObject("Hero").AddComponent<Hero>();
        // Answering each exit transition at once lets the move to the ending scene finish within
        // the next frame instead of waiting for a camera animation.
        Events.Subscribe<E_CameraTransitionExit>(new GameObject("Camera"), e => e.OnTransitionExitEnded());
    }

    [Fact]
    public void FinalizingARunUnlocksTheEndingInTheSlotAndShowsIt()
    {
        // SentEvents is shared between tests, so it is emptied first; otherwise Assert.Single
        // would also count earlier events.
        Analytics.SentEvents.Clear();
        var ending = Core.Get<IEndingService>();
        PlayGameplay();
        var triggered = new List<EndingTypes>();
        Events.Subscribe<E_EndingTriggered>(new GameObject("listener"), e => triggered.Add(e.ending));

        ending.FinalizeRun(42f, new EndingCinematicConfiguration { ending = EndingTypes.StabDragon, skippable = true });
        Engine.Frame();

        Assert.Equal(new[] { EndingTypes.StabDragon }, triggered);
        Assert.Equal("Ending", SceneManager.GetActiveScene().name);
        // The configuration passed in sets no timeScale, yet 1.2 is expected afterwards.
        Assert.Equal(1.2f, ending.CinematicConfiguration.timeScale);
        Assert.Equal(new[] { EndingTypes.StabDragon }, Value(Slots.Load(0, "unlockedEndingsList", new List<EndingTypes>())));
        var sent = Assert.Single(Analytics.SentEvents);
        Assert.Equal("EndingUnlocked", sent.name);
        Assert.Equal("StabDragon", sent.parameters["ending_type"]);
        // endings_unlocked is 1 because StabDragon is the first ending unlocked in this slot.
        Assert.Equal(1, sent.parameters["endings_unlocked"]);
        Assert.Equal(42f, sent.parameters["playing_time"]);

        // A second run ending in the same ending sends no new analytics event, but
        // EndingUnlockedInLastRun still names it.
        PlayGameplay();
        ending.FinalizeRun(10f, new EndingCinematicConfiguration { ending = EndingTypes.StabDragon });
        Assert.Single(Analytics.SentEvents);
        Assert.Equal(EndingTypes.StabDragon, Progression.EndingUnlockedInLastRun.endingType);
    }

    [Fact]
    public void EndingsLoadInNumberOrderAndEachSlotKeepsItsOwn()
    {
        var endings = Progression.GetAllEndings();
        Assert.Equal(101, endings.Count);
        Assert.Equal(101, Progression.EndingsEnabled);
        // Endings are numbered in load order, and the last of the 101 loaded is
        // ThankYouForPlaying.
        Assert.Equal(4, Progression.GetEndingNumber(EndingTypes.StabDragon));
        Assert.Equal(EndingTypes.ThankYouForPlaying, endings.Last().endingType);

        Progression.UnlockEnding(EndingTypes.StabDragon);
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        // After two unlocks in slot 0, switching to slot 1 and reloading must show a progression
        // value of 0, which proves the slots are not shared.
        Slots.CurrentSlot = 1;
        Progression.Reload();
        Assert.Equal(0, Progression.ProgressionValue);
        Progression.UnlockEnding(EndingTypes.FallIntoLava);

        // Persisting before Boot lets the reboot read both slots from saved data. The first
        // assertion after it shows that the reboot resumes on slot 1, the slot selected last.
        DatabaseUtils.PersistAllDatabases();
        Boot();
        Assert.Equal(new[] { EndingTypes.FallIntoLava }, Progression.UnlockedEndings);
        Slots.CurrentSlot = 0;
        Progression.Reload();
        Assert.Equal(new[] { EndingTypes.StabDragon, EndingTypes.PickupAnvil }, Progression.UnlockedEndings);
        // Both the progression value and TotalDaysPassed equal the two endings unlocked in slot 0.
        Assert.Equal(2, Progression.ProgressionValue);
        Assert.Equal(2, Progression.TotalDaysPassed);
    }

    [Fact]
    public void OptionalProgressCountsOnlyOnceTheFirstHundredEndingsAreUnlocked()
    {
        var optional = Core.Get<IOptionalProgressionService>();
        // The optional unlock is made before any ending, so the test can show it is ignored until
        // the first endings are all unlocked.
        optional.Unlock("CHICKEN_TO_THE_BARN");
        // Take(99) unlocks the first 99 endings in load order. ThankYouForPlaying, the 101st, is
        // unlocked later, and the 100th stays locked throughout.
        foreach (var ending in Progression.GetAllEndings().Take(99))
            Progression.UnlockEnding(ending.endingType);
        int fromSlot = -1;
        // The slot value arrives through a callback. fromSlot starts at -1, so a callback that
        // never ran would fail the equality check.
        ProgressionUtils.GetProgressionValueFromSlot(0, v => fromSlot = v);

        Assert.Equal(99, Progression.ProgressionValue);
        Assert.Equal(99, fromSlot);

        Progression.UnlockEnding(EndingTypes.ThankYouForPlaying);
        ProgressionUtils.GetProgressionValueFromSlot(0, v => fromSlot = v);

        Assert.True(Progression.AllFirstEndingsUnlocked);
        // Worked: 99 endings plus ThankYouForPlaying makes 100 unlocked endings.
        // AllFirstEndingsUnlocked is now true, so the optional unlock counts: 100 + 1 = 101, the
        // same value whether read live or from the slot.
        Assert.Equal(101, Progression.ProgressionValue);
        Assert.Equal(101, fromSlot);
    }
}
