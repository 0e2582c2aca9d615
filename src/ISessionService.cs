/*
 * Per-session contract that counts runs and records which endings and hints were discovered and
 * which cinematic texts were read. It also holds respawn state: a stored RespawnState, the ids of
 * used respawns, and a consecutive-use counter raised and reset by paired calls.
 */
using System.Collections.Generic;

public interface ISessionService
{
    int RespawnConsecutiveUses { get; }
    int Runs { get; }

    void LastEndingViewedIsUnlocked( bool value );
    void SetCinematicTextReaded( EndingTypes ending );
    bool IsInitialTextReaded( EndingTypes ending );
    string GetCinematicText();
    bool IsDiscovered( EndingTypes ending );
    bool HasAllEndingsUnlockedDiscovered();
    void SetDiscovered( EndingTypes ending );
    bool IsHintDiscovered( EndingTypes ending );
    void SetHintDiscovered( EndingTypes ending );
    void AddRun();
    
    void SetRespawn( RespawnState respawn );
    void RemoveRespawn();
    RespawnState GetRespawn();
    bool HasRespawn();
    void ResetRespawnData();
    void SetRespawnUsed( int id );
    List< int > GetRespawnsUsed();

    void IncreaseRespawnUses();
    void ResetRespawnUses();
}
