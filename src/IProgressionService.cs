/*
 * Progression contract covering ending unlocks, proto endings from a separate enum, milestones,
 * hints, time attack and play time. Three events report when progression loads, when its value
 * changes and when an ending unlocks. TriggerProgressionValueChanged raises the value event on
 * demand, and Reload takes a flag about suppressing the loaded event.
 */
using System.Collections.Generic;
using System;

public interface IProgressionService
{
    event Action onProgressionLoaded;
    event Action<int> onProgressionValueChanged;
	event Action<EndingData> onEndingUnlocked;
    int TotalDaysPassed { get; }
    EndingData EndingUnlockedInLastRun { get; }
    List<EndingTypes> UnlockedEndings { get; }
    List<Proto.EndingTypes> UnlockedProtoEndings { get; }

    int UnlockedEndingsCount { get; }

    List<EndingData> GetAllEndings();

    int EndingsEnabled { get; }
    bool AllFirstEndingsUnlocked { get; }
    int ProgressionValue { get;}

	bool IsEndingUnlocked( EndingTypes ending );
	bool IsProtoEndingUnlocked( Proto.EndingTypes ending );
	int GetEndingNumber( EndingTypes ending );
	void UnlockEnding( EndingTypes ending );
	void UnlockProtoEnding( Proto.EndingTypes ending );
	void LockEnding( EndingTypes ending );

	EndingData GetEndingData( EndingTypes ending );

	/// <summary>
	/// Reads a saved slot's value and hands it to the callback instead of returning it.
	/// </summary>
	void GetEndingsProgressionValueFromSlot( int slot, Action<int> onEndingsUnlockedRetrieved );
    
	void TriggerProgressionValueChanged();

	bool IsMilestoneUnlocked( MilestoneTypes milestone );
	void UnlockMilestone( MilestoneTypes milestone );

	/// <summary>
	/// Takes an upper bound on how many hint ids come back.
	/// </summary>
	List<int> GetAvailableHints( int maxHints );
	void CollectHint( int hintId );
	bool HasHint( EndingTypes ending );

    bool IsTimeAttack();
    void SetTimeAttack( bool value = true );

    float GetCurrentTimePlaying();
    void AddTimePlaying( float time );
    void Reload( bool preventProgressionLoadedEvent = false );
    List<HeroSkinTypes> GetAvailableSkins();
}
