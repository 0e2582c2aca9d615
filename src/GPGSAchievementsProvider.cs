/// <summary>
/// Behaves exactly as the dummy achievements provider, except that its constructor calls the
/// bootstrapper's wrong-service warning helper.
/// </summary>
public class GPGSAchievementsProvider : DummyAchievementsProvider {

	public GPGSAchievementsProvider() {
		Bridavia.Services.Bootstrapper.Utils.WarningWrongService<GPGSAchievementsProvider, DummyAchievementsProvider>();
	}
}
