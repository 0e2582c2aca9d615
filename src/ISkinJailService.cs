/*
 * Contract for jailed skins by integer id, covering listing, positions, spawn checks and
 * replacement, with a settable spawner.
 */
using UnityEngine;

public interface ISkinJailService
{
    JailSpawner Spawner { set; }
    int[] Available { get; }
    bool Contains( int ID );
    Vector3 GetPosition( int id );
    bool IsSpawned( int id );
    void Replace( int oldID, int newID );
}
