/*
 * Keeps the player's progression for the current save slot: unlocked endings, proto endings,
 * milestones, collected hints, the hint index, time-attack state and time played. The constructor
 * loads every ending's data from resources sorted by priority, counts the enabled ones and calls
 * Reload, which fills the caches from the save service. Each unlock or setter updates its cache
 * and saves it to the current slot at once. Unlocking an ending or milestone also raises the
 * progression-changed event. Ending numbers are 1-based positions in the priority-sorted list, and
 * hints are tracked through those numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProgressionProvider : IProgressionService
{
    /// <summary>
    /// Save keys; renaming one stops loads from finding data already saved under the old name.
    /// </summary>
    const string endingUnlockedInLastRunKey = "EndingUnlockedInLastRun";
    const string unlockedEndingsKey = "unlockedEndingsList";
    const string protoEndingsKey = "unlockedProtoEndingsList";
    const string milestonesKey = "unlockedMilestoneList";
    const string collectedHintsKey = "HintsCollected";
    const string isTimeAttackKey = "TimeAttack";
    const string timePlayingKey = "TimePlaying";
    const string lastHintIndexKey = "LastHintIndex";
    static readonly string EndingPrefabsPath = "Endings/Prefabs";

    IAchievementService achievements;
    /// <summary>
    /// Assigned by Reload's load callbacks and changed by the unlock methods.
    /// </summary>
    List<EndingTypes> unlockedEndingsCache;
    List<Proto.EndingTypes> unlockedProtoEndingsCache;
    List<MilestoneTypes> unlockedMilestonesCache;
    List<int> hintsCollected;
    EndingData endingUnlockedInlastRun;
    int lastHintIndex;

    bool isTimeAttack;
    float timePlaying;

    public event Action<int> onProgressionValueChanged;
    public event Action onProgressionLoaded;
    public event Action<EndingData> onEndingUnlocked;

    /// <summary>
    /// Looked up on each access rather than cached.
    /// </summary>
    ISaveSlotService saveService { get => Bridavia.Core.Get<ISaveSlotService>(); }
    
    IOptionalProgressionService OptionalProgressionService => Bridavia.Core.Get<IOptionalProgressionService>();

    public int TotalDaysPassed { get; private set; }

    public EndingData EndingUnlockedInLastRun
    {
        get { return endingUnlockedInlastRun; }
        set
        {
            // Only the ending type is saved, as an int; Reload turns it back into data through
            // GetEndingData.
            saveService.Save(saveService.CurrentSlot, endingUnlockedInLastRunKey, (int)value.endingType);
            endingUnlockedInlastRun = value;
        }
    }

    public List<Proto.EndingTypes> UnlockedProtoEndings => unlockedProtoEndingsCache;
    public List<EndingTypes> UnlockedEndings => unlockedEndingsCache;
    public int UnlockedEndingsCount => unlockedEndingsCache.Count;
    public int EndingsEnabled { get; private set; }
    /// <summary>
    /// The optional value counts only once 100 or more endings are unlocked.
    /// </summary>
    private int ExtraPercentage => AllFirstEndingsUnlocked ? Bridavia.Core.Get<IOptionalProgressionService>().ProgressValue : 0;

    /// <summary>
    /// Sums progressionValue over unlocked endings, then adds the extra; e.g. two endings worth 40
    /// and 60 give 100 while fewer than 100 endings are unlocked.
    /// </summary>
    public int ProgressionValue => GetEndingProgressionValue() + ExtraPercentage;
    public bool AllFirstEndingsUnlocked => UnlockedEndingsCount >= 100;

    /// <summary>
    /// Kept in ascending priority order; this order defines ending numbers.
    /// </summary>
    List<EndingData> EndingsCache = new List<EndingData>();

    public ProgressionProvider()
    {
        achievements = Bridavia.Core.Get<IAchievementService>();
        // The endings must load before Reload, whose callbacks look up ending data.
        InitializeEndingsCache();
        CountEndingsEnabled();
        Reload();
    }

    void InitializeEndingsCache()
    {
        EndingBehaviour[] endingData = Resources.LoadAll<EndingBehaviour>(EndingPrefabsPath);
        EndingsCache = new List<EndingData>();

        if (endingData != null && endingData.Length > 0)
        {
            // Seeds the list because InsertEndingDataByPriority does nothing on an empty list.
            EndingsCache.Add(endingData[0].endingData);

            for (int i = 1; i < endingData.Length; i++)
            {
                InsertEndingDataByPriority(EndingsCache, endingData[i].endingData);
            }
        }
    }

    /// <summary>
    /// Inserts before the first entry of higher priority and appends otherwise, so equal priorities
    /// keep load order. E.g. [1,3] plus 2 gives [1,2,3]; plus 3 gives [1,3,3].
    /// </summary>
    void InsertEndingDataByPriority(List<EndingData> result, EndingData currentData)
    {
        for (int i = 0; i < result.Count; i++)
        {
            if (currentData.priority < result[i].priority)
            {
                result.Insert(i, currentData);
                return;
            }
            else if(i == result.Count - 1)
            {
                result.Add(currentData);
                return;
            }
        }
    }

    void CountEndingsEnabled()
    {
        for(int i =0; i < EndingsCache.Count; i++)
        {
            if (EndingsCache[i].enabled)
                EndingsEnabled++;
        }
    }

    public void TriggerProgressionValueChanged()
    {
        onProgressionValueChanged?.Invoke(ProgressionValue);
    }

    public List<EndingData> GetAllEndings()
    {
        return EndingsCache;
    }
    public bool IsEndingUnlocked(EndingTypes ending)
    {
        return unlockedEndingsCache.Contains(ending);
    }

    public bool IsProtoEndingUnlocked(Proto.EndingTypes ending)
    {
        return unlockedProtoEndingsCache.Contains(ending);
    }

    /// <summary>
    /// An ending has a hint when its number is at most lastHintIndex; e.g. an index of 3 covers
    /// endings 1 to 3.
    /// </summary>
    public bool HasHint(EndingTypes ending)
    {
        var endingNumber = GetEndingNumber(ending);
        return endingNumber <= lastHintIndex;
    }

    public void UnlockEnding(EndingTypes ending)
    {
        // Set even when the ending was unlocked before; only a first unlock adds days, saves,
        // grants the achievement and raises events.
        EndingUnlockedInLastRun = GetEndingData(ending);

        if (!IsEndingUnlocked(ending))
        {
            TotalDaysPassed += GetEndingData(ending).amountOfDaysPassed;
            unlockedEndingsCache.Add(ending);
            saveService.Save(saveService.CurrentSlot, unlockedEndingsKey, unlockedEndingsCache);
            achievements.UnlockAchievement(ending);
            onEndingUnlocked?.Invoke(GetEndingData(ending));
            TriggerProgressionValueChanged();
        }
    }

    public void UnlockProtoEnding(Proto.EndingTypes ending)
    {
        // Dragon and None are never recorded.
        if (!IsProtoEndingUnlocked(ending) && !IsDeletedProtoEnding(ending))
        {
            unlockedProtoEndingsCache.Add(ending);
            OptionalProgressionService.Unlock(ending.ToString());
            saveService.Save(saveService.CurrentSlot, protoEndingsKey, unlockedProtoEndingsCache);
        } 
    }

    private bool IsDeletedProtoEnding(Proto.EndingTypes ending)
    {
        return ending == Proto.EndingTypes.Dragon || ending == Proto.EndingTypes.None;
    }

    public void LockEnding(EndingTypes ending)
    {
        if (unlockedEndingsCache.Contains(ending))
        {
            unlockedEndingsCache.Remove(ending);
            saveService.Save(saveService.CurrentSlot, unlockedEndingsKey, unlockedEndingsCache);
        }
    }

    /// <summary>
    /// Returned for None so the lookup doesn't search the list.
    /// </summary>
    private static readonly EndingData NoneEndingData = new EndingData
    {
        endingType = EndingTypes.None
    };

    public EndingData GetEndingData(EndingTypes ending)
    {
        if (ending == EndingTypes.None)
        {
            return NoneEndingData;
        }

        // Gives the type's default when no loaded ending matches.
        return EndingsCache.Find((endingData) => endingData.endingType == ending);
    }

    public int GetEndingNumber(EndingTypes ending)
    {
        if (ending == EndingTypes.None)
            throw new ArgumentException("Give an ending different from 'None'");

        // A 1-based position, so an ending not in the list gets 0.
        return EndingsCache.FindIndex((endingData) => endingData.endingType == ending) + 1;
    }

    /// <summary>
    /// Reads another slot without touching the caches and sums the progressionValue of its endings.
    /// </summary>
    public void GetEndingsProgressionValueFromSlot(int slot, Action<int> onEndingsUnlockedRetrieved)
    {
        saveService.Load(slot, unlockedEndingsKey, new List<EndingTypes>()).Then((result) =>
        {
            
            int value = 0;
            for (int i = 0; i < result.Count; i++)
            {
                value += GetEndingData(result[i]).progressionValue;
            }
            onEndingsUnlockedRetrieved?.Invoke(value);
        });
        
        
    }

    public bool IsMilestoneUnlocked(MilestoneTypes milestone)
    {
        return unlockedMilestonesCache.Contains(milestone);
    }

    public void UnlockMilestone(MilestoneTypes milestone)
    {
        // None is never recorded, and repeats are ignored.
        if (!IsMilestoneUnlocked(milestone) && milestone != MilestoneTypes.None)
        {
            unlockedMilestonesCache.Add(milestone);
            saveService.Save(saveService.CurrentSlot, milestonesKey, unlockedMilestonesCache);
            Bridavia.Core.Get<IEventService>().Trigger(new E_MilestoneAchieved() { milestone = milestone});
            OptionalProgressionService.Unlock(milestone.ToString());

            TriggerProgressionValueChanged();
        }
    }

    /// <summary>
    /// Returns the ids from 0 to maxHints-1 not yet collected; e.g. maxHints 4 with {1,3} collected
    /// gives [0,2].
    /// </summary>
    public List<int> GetAvailableHints(int maxHints)
    {
        List<int> availableHints = new List<int>();
        for (int i = 0; i < maxHints; i++)
        {
            if (!hintsCollected.Contains(i))
                availableHints.Add(i);
        }

        return availableHints;
    }

    public void CollectHint(int hintId)
    {
        if (!hintsCollected.Contains(hintId))
        {
            hintsCollected.Add(hintId);
            saveService.Save(saveService.CurrentSlot, collectedHintsKey, hintsCollected);
            SetLastHintIndex();
        }
    }

    public bool IsTimeAttack() => isTimeAttack;

    /// <summary>
    /// With no argument this turns time attack on.
    /// </summary>
    public void SetTimeAttack(bool value = true)
    {
        isTimeAttack = value;
        saveService.Save(saveService.CurrentSlot, isTimeAttackKey, value);
    }
    public float GetCurrentTimePlaying() => timePlaying;
    /// <summary>
    /// Adds to the total and saves after every call.
    /// </summary>
    public void AddTimePlaying(float time)
    {
        timePlaying += time;
        saveService.Save(saveService.CurrentSlot, timePlayingKey, timePlaying);
    }

    public int GetEndingProgressionValue()
    {
        var value = 0;
        for (int i = 0; i < UnlockedEndings.Count; i++)
        {
            value += GetEndingData(UnlockedEndings[i]).progressionValue;
        }
        return value;
    }

    /// <summary>
    /// Moves lastHintIndex to the next ending number not yet unlocked, never past the last ending.
    /// E.g. with 5 endings, an index of 1 and endings 2 and 3 unlocked, index goes 2, 3, 4, and 4
    /// is saved.
    /// </summary>
    private void SetLastHintIndex()
    {
        var index = lastHintIndex + 1;

        // Every ending already has its hint.
        if (index > EndingsCache.Count)
            return;

        var endingType = GetEndingByNumber(index).endingType;

        // Stops at the last ending even if it is unlocked, so the index never exceeds the ending
        // count.
        while (IsEndingUnlocked(endingType) && index < EndingsCache.Count)
        {
            index++;
            endingType = GetEndingByNumber(index).endingType;
        }


        if (index <= EndingsCache.Count)
        {
            lastHintIndex = index;
            saveService.Save(saveService.CurrentSlot, lastHintIndexKey, lastHintIndex);
        }
    }

    /// <summary>
    /// Ending number 1 is EndingsCache[0].
    /// </summary>
    private EndingData GetEndingByNumber(int i)
    {
        return EndingsCache[i - 1];
    }

    public void Reload(bool preventProgressionLoadedEvent = false)
    {
        // Each load fills its field in its own callback. onProgressionLoaded is raised after all
        // loads are issued, not from those callbacks.
        saveService.Load(saveService.CurrentSlot, unlockedEndingsKey, new List<EndingTypes>()).Done((result) =>
        {
            unlockedEndingsCache = result;
            CalculateDaysPassed(result);

            // Achievements are synchronized only in play mode.
            if (Application.isPlaying)
                achievements.SynchronizeEndingAchievements(result);
        });
        saveService.Load<int>(saveService.CurrentSlot, endingUnlockedInLastRunKey, 0).Done((result) =>
        {
            endingUnlockedInlastRun = GetEndingData((EndingTypes)result);
        });
        saveService.Load(saveService.CurrentSlot, collectedHintsKey, new List<int>()).Done((result) =>
        {
            hintsCollected = result;
        });
        saveService.Load(saveService.CurrentSlot, lastHintIndexKey, 0).Done((result) =>
        {
            lastHintIndex = result;
        });
        saveService.Load(saveService.CurrentSlot, milestonesKey, new List<MilestoneTypes>()).Done((unlockedMilestones) =>
        {
            unlockedMilestonesCache = unlockedMilestones;
        });
        // Time played is read only for a time-attack save; otherwise it resets to 0.
        saveService.Load(saveService.CurrentSlot, isTimeAttackKey, false).Done((result) =>
        {
            isTimeAttack = result;
            if (result)
            {
                saveService.Load(saveService.CurrentSlot, timePlayingKey, 0f).Done((time) =>
                {
                    timePlaying = time;
                });
            }
            else
            {
                timePlaying = 0;
            }

        });
        // Uses the load overload without a slot argument, unlike the other keys.
        saveService.Load(protoEndingsKey, new List<Proto.EndingTypes>()).Done((endings) =>
        {
            unlockedProtoEndingsCache = endings;
        });
        if(!preventProgressionLoadedEvent)
            onProgressionLoaded?.Invoke();
    }

    void CalculateDaysPassed(List<EndingTypes> endingsUnlocked)
    {
        // Recomputed from scratch, so a reload doesn't add to the old total.
        TotalDaysPassed = 0;
        for (int i = 0; i < endingsUnlocked.Count; i++)
        {
            TotalDaysPassed += GetEndingData(endingsUnlocked[i]).amountOfDaysPassed;
        }
    }


    /// <summary>
    /// Normal comes first, then each distinct skin from the unlocked endings in unlock order.
    /// </summary>
    public List<HeroSkinTypes> GetAvailableSkins()
    {
        List<HeroSkinTypes> availableSkins = new List<HeroSkinTypes>();

        availableSkins.Add(HeroSkinTypes.Normal);
        for (int i = 0; i < UnlockedEndings.Count; i++)
        {
            var skin = GetEndingData(UnlockedEndings[i]).skinToChange;
            if (!availableSkins.Contains(skin))
                availableSkins.Add(skin);
        }

        return availableSkins;
    }
}
