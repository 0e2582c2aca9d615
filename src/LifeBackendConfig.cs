/*
 * Settings for the simulated life system: starting lives, refill cap, and seconds per refill.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LifeBackendConfig", menuName = "Reventure/Services/Mocked BackendLifeBackendConfig")]
public class LifeBackendConfig : ScriptableObject
{
    public int initialLife = 10;
    public int maxLife = 5;
    public int secondsBetweenLives = 300;
}
