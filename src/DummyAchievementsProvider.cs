/*
 * Meets the achievement interface with empty methods, so every achievement call is accepted and
 * ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class DummyAchievementsProvider : IAchievementService
{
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
