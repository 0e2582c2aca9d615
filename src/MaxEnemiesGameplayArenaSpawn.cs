/// <summary>
/// Spawn rule that allows spawning only while fewer enemies are alive than the zone's
/// maxEnemiesAlive; with a limit of 5, spawning stops once 5 are alive.
/// </summary>
public class MaxEnemiesGameplayArenaSpawn : IGameplayArenaSpawnBehaviour
{
    #region FIELDS
    private readonly int maxEnemies;
    #endregion
    #region PROPERTIES
    private GameplayArenaZoneService Arena => Bridavia.Core.Get<GameplayArenaZoneService>();
    public bool CanSpawn => Arena.EnemiesAlive < maxEnemies;
    #endregion
    #region CONSTRUCTORS
    public MaxEnemiesGameplayArenaSpawn(ArenaZoneSpawningBehaviourData data)
    {
        maxEnemies = data.maxEnemiesAlive;
    }
    #endregion
}
