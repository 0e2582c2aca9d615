/*
 * Walks the session service through one long scenario. Endings unlocked and a hint collected
 * before a persist and Boot come back as discoveries, read texts and discovered hints. Respawn
 * state is then set, counted and reset, and Progression.Reload is expected to clear the run count
 * and the read flags.
 */
using Bridavia;
using Xunit;

public class SessionTests : TestGame
{
    ISessionService Session => Core.Get<ISessionService>();
    IProgressionService Progression => Core.Get<IProgressionService>();

    [Fact]
    public void TheSessionTracksDiscoveriesAndRespawns()
    {
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        Progression.UnlockEnding(EndingTypes.FindTreasure);
        Progression.CollectHint(0);
        DatabaseUtils.PersistAllDatabases();
        Boot();

        Assert.True(Session.IsDiscovered(EndingTypes.FindTreasure));
        // Only PickupAnvil reports its initial text as read. FindTreasure, unlocked after it, does
        // not.
        Assert.True(Session.IsInitialTextReaded(EndingTypes.PickupAnvil));
        Assert.False(Session.IsInitialTextReaded(EndingTypes.FindTreasure));
        // Collecting hint 0 is expected to reveal the CrushedByOwnStuff hint and no other.
        Assert.True(Session.IsHintDiscovered(EndingTypes.CrushedByOwnStuff));
        Assert.False(Session.IsHintDiscovered(EndingTypes.DestroyAllPots));
        // Taken before the read flag is set, the cinematic text is the next intro text of the
        // ending unlocked in the last run. After it is marked read and a pass through ending and
        // gameplay, a different text comes back.
        var introText = Session.GetCinematicText();
        Session.SetCinematicTextReaded(EndingTypes.FindTreasure);
        Session.LastEndingViewedIsUnlocked(true);
        Core.Get<ISceneService>().GoToEnding();
        Core.Get<ISceneService>().GoToGameplay();
        Assert.True(Session.IsInitialTextReaded(EndingTypes.FindTreasure));
        Assert.Equal(Progression.EndingUnlockedInLastRun.NextIntroText, introText);
        Assert.NotEqual(introText, Session.GetCinematicText());

        Progression.UnlockEnding(EndingTypes.HugBoulder);
        // HugBoulder is unlocked but not yet discovered, so this check fails until SetDiscovered
        // is called.
        Assert.False(Session.HasAllEndingsUnlockedDiscovered());
        Session.SetDiscovered(EndingTypes.HugBoulder);
        Assert.True(Session.HasAllEndingsUnlockedDiscovered());
        Assert.True(Session.IsHintDiscovered(EndingTypes.HugBoulder));

        var respawn = new RespawnState { respawnId = 2 };
        Session.SetRespawn(respawn);
        Session.SetRespawnUsed(2);
        Session.IncreaseRespawnUses();
        Session.IncreaseRespawnUses();
        Session.AddRun();
        Assert.Same(respawn, Session.GetRespawn());
        Assert.Equal(new[] { 2 }, Session.GetRespawnsUsed());
        Assert.Equal(1, Session.Runs);

        // ResetRespawnData clears the respawn and the used list but keeps the consecutive count of
        // 2 from the two increases. Only ResetRespawnUses sets that count to zero.
        Session.ResetRespawnData();
        Assert.False(Session.HasRespawn());
        Assert.Empty(Session.GetRespawnsUsed());
        Assert.Equal(2, Session.RespawnConsecutiveUses);
        Session.ResetRespawnUses();
        Assert.Equal(0, Session.RespawnConsecutiveUses);

        Progression.Reload();
        Assert.Equal(0, Session.Runs);
        Assert.False(Session.IsInitialTextReaded(EndingTypes.HugBoulder));
    }
}
