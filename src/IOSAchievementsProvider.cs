/*
 * Achievement service whose constructor and all three interface methods are empty, so every call
 * does nothing.
 */
using System.Collections.Generic;

public class IOSAchievementsProvider : IAchievementService
{
	public IOSAchievementsProvider()
	{
	}

	public void ClearAll()
	{
	}

	public void SynchronizeEndingAchievements(List<EndingTypes> unlockedEndings)
	{
	}

	public void UnlockAchievement(EndingTypes type)
	{
	}
}
