/*
 * Pins the statistics percentages and the play-time formatting: clock strings are clamped between
 * 000:00:00 and 999:59:59, and day counts are compacted into larger units.
 */
using Bridavia;
using Xunit;

public class StatisticTests : TestGame
{
    [Fact]
    public void FewerPlayersHaveMoreEndings()
    {
        var statistics = Core.Get<IStatisticService>();

        // The percentage falls as the number of endings rises: about 75 for 10 and nearly 100 for
        // none.
        Assert.InRange(statistics.PlayersEndingsUnlockedPercentage(10), 74.9f, 75.7f);
        Assert.InRange(statistics.PlayersEndingsUnlockedPercentage(0), 99.5f, 100f);
    }

    [Fact]
    public void PlayTimeShowsAsHoursMinutesAndSecondsUpTo999Hours()
    {
        // 3725 s is 1 h, 2 min and 5 s. Negative input clamps to zero, and 5000000 s, about 1388
        // hours, caps at the maximum.
        Assert.Equal("001:02:05", InsideGameTime.GetTimeFormat(3725f));
        Assert.Equal("000:00:00", InsideGameTime.GetTimeFormat(-5f));
        Assert.Equal("999:59:59", InsideGameTime.GetTimeFormat(5000000f));
        var strings = new TimeStrings { noTimePassed = "now", days = "{0} d", weeks = "{0} w", months = "{0} m", years = "{0} y" };
        // 45 days is reported in months, while 6 days stays in days.
        Assert.Equal("1 m", InsideGameTime.MinimizedDaysString(45, strings));
        Assert.Equal("6 d", InsideGameTime.MinimizedDaysString(6, strings));
    }
}
