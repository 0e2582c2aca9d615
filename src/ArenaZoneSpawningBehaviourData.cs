using UnityEngine;

/// <summary>
/// Settings of the arena spawn rules: the frame rate below which no enemy spawns, and the most
/// enemies alive at once.
/// </summary>
public class ArenaZoneSpawningBehaviourData : ScriptableObject
{
    public int fpsLimit = 30;
    public int maxEnemiesAlive = 10;
}
