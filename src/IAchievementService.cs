/*
 * Contract for granting ending achievements, syncing them from a list of unlocked endings, and
 * clearing all.
 */
using System.Collections.Generic;

public interface IAchievementService
{
	void UnlockAchievement( EndingTypes type );
	void SynchronizeEndingAchievements( List<EndingTypes> unlockedEndings );
	void ClearAll();
}
