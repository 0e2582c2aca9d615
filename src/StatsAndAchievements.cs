using Galaxy.Api;

/// <summary>
/// Stats and achievements of the signed-in GOG Galaxy user; every change is stored at once.
/// </summary>
public class StatsAndAchievements
{
    /// <summary>
    /// The answer reaches the global stats listeners.
    /// </summary>
    public void RequestUserStatsAndAchievements()
    {
        GalaxyInstance.Stats().RequestUserStatsAndAchievements();
    }

    public void SetAchievement(string name)
    {
        GalaxyInstance.Stats().SetAchievement(name);
        GalaxyInstance.Stats().StoreStatsAndAchievements();
    }

    public void ResetStatsAndAchievements()
    {
        GalaxyInstance.Stats().ResetStatsAndAchievements();
        GalaxyInstance.Stats().StoreStatsAndAchievements();
    }
}
