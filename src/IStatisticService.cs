/// <summary>
/// Contract giving the percentage of players for a given count of unlocked endings.
/// </summary>
public interface IStatisticService
{
    float PlayersEndingsUnlockedPercentage( int endingsUnlocked );
}
