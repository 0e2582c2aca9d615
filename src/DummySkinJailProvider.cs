/*
 * Skin jail service with no jails: Available is an empty array, no ID is ever contained or
 * spawned, every position is Vector3.zero and Replace does nothing.
 */
using RSG;
using UnityEngine;

public class DummySkinJailProvider : ISkinJailService
{
    #region PROPERTIES
    public JailSpawner Spawner { private get; set; }
    public int[] Available => new int[0];
    #endregion
    #region METHODS
    public void Replace(int oldID, int newID) {}

    public bool IsSpawned(int id) => false;

    public Vector3 GetPosition(int id) => Vector3.zero;
    
    public bool Contains(int ID) => false;

    #endregion
}
