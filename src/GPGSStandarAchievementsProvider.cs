/*
 * Inherits the empty dummy achievement methods and calls the wrong-service warning utility when
 * constructed.
 */
using Bridavia.Services.Bootstrapper;

public class GPGSStandarAchievementsProvider : DummyAchievementsProvider
{
	public GPGSStandarAchievementsProvider()
	{
		Utils.WarningWrongService<GPGSStandarAchievementsProvider, DummyAchievementsProvider>();
	}
}
