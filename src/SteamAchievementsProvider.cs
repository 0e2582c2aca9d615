/*
 * Inherits the empty dummy achievement methods and raises the wrong-service warning when
 * constructed.
 */
using Bridavia.Services.Bootstrapper;

public class SteamAchievementsProvider : DummyAchievementsProvider
{
	public SteamAchievementsProvider()
	{
		Utils.WarningWrongService<SteamAchievementsProvider , DummyAchievementsProvider>();
	}
}
