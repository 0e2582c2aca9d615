/*
 * Same as the dummy achievements provider, except that its constructor calls the bootstrapper's
 * wrong-service warning helper.
 */
using UnityEngine;

public class GPGSFreeModeAchievementsProvider : DummyAchievementsProvider {

	public GPGSFreeModeAchievementsProvider() {
		Bridavia.Services.Bootstrapper.Utils.WarningWrongService<GPGSFreeModeAchievementsProvider, DummyAchievementsProvider>();
	}
}
