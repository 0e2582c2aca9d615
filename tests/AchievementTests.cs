/*
 * Checks how ending unlocks reach the GOG Galaxy achievements. An ending unlocked and persisted
 * before boot, and one unlocked after boot but before the 0.1 s run, should both be set on the
 * Galaxy stats once that run has passed, together with any later unlock. With Galaxy shut down,
 * unlocking an ending should still raise onEndingUnlocked exactly once. Achievement IDs should
 * come out the same under the Turkish culture.
 */
using System.Globalization;
using Bridavia;
using Bridavia.Services.Bootstrapper;
using Galaxy.Api;
using UnityEngine;
using Xunit;

public class AchievementTests : TestGame
{
    IProgressionService Progression => Core.Get<IProgressionService>();

    [Fact]
    public void GogSetsEveryUnlockedEndingOnceTheStatsArrive()
    {
        var stats = GalaxyInstance.Stats();
        stats.ResetStatsAndAchievements();
        Progression.UnlockEnding(EndingTypes.PickupAnvil);
        // The earlier unlock is saved before booting, so the booted game has to read it from the
        // databases rather than from memory.
        DatabaseUtils.PersistAllDatabases();

        Selectors.Boot(tags => tags.achievements = AchievementsType.GOG);
        Progression.UnlockEnding(EndingTypes.WrongLever2);
        // Right after boot the stats have not arrived, so nothing has been set on Galaxy yet, not
        // even the unlock saved before boot.
        Assert.False(stats.IsAchievementUnlocked("ACH_PICKUP_ANVIL"));

        Engine.Run(0.1f);
        Progression.UnlockEnding(EndingTypes.StabDragon);

        Assert.True(stats.IsAchievementUnlocked("ACH_PICKUP_ANVIL"));
        Assert.True(stats.IsAchievementUnlocked("ACH_WRONG_LEVER2"));
        Assert.True(stats.IsAchievementUnlocked("ACH_STAB_DRAGON"));
        Assert.False(stats.IsAchievementUnlocked("ACH_FALL_INTO_LAVA"));
    }

    [Fact]
    public void GogKeepsAnEndingUnlockedWhileSignedOutAfterTheStats()
    {
        Selectors.Boot(tags => tags.achievements = AchievementsType.GOG);
        Engine.Run(0.1f);
        GalaxyInstance.Shutdown();
        var unlocked = 0;
        // The handler counts every raise, so the single expected count shows that the unlock is
        // neither dropped nor repeated while Galaxy is down.
        Progression.onEndingUnlocked += e => unlocked++;

        Progression.UnlockEnding(EndingTypes.StabDragon);

        Assert.Equal(1, unlocked);
    }

    [Fact]
    public void AchievementIdsDoNotDependOnTheCulture()
    {
        var culture = CultureInfo.CurrentCulture;
        // Under tr-TR, upper-casing the "i" in "Find" and "Fishing" gives a dotted capital İ, so
        // an ID built with culture-sensitive casing would not match the expected one.
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        try
        {
            Assert.Equal("ACH_FIND_FISHING_ROD", AchievementsUtils.ToAchievementID(EndingTypes.FindFishingRod));
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
