/*
 * Unlocks ending achievements through the GOG Galaxy stats API, holding them in a queue until the
 * user's stats are retrieved. The constructor waits for the authentication promise. After that,
 * Init requests the stats and waits on a listener whose promise resolves or rejects with the
 * retrieval outcome. While stats are missing or the user is signed out, requested endings are
 * queued. When stats arrive, the queue is sent through the same synchronize path and the listener
 * is disposed.
 */
using Galaxy.Api;
using RSG;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GOGAchievementsProvider : IAchievementService
{
    /// <summary>
    /// Its Retrieved flag decides whether a write goes to Galaxy or to the queue. Its promise
    /// triggers the flush in OnStatsReceived.
    /// </summary>
    private readonly UserStatsAndAchievementsRetrieveListener statsRetrivedListener = new UserStatsAndAchievementsRetrieveListener();
    /// <summary>
    /// Holds endings requested before stats arrive or while signed out; emptied when they are flushed.
    /// </summary>
    private List<EndingTypes> endingsToSynchronize = new List<EndingTypes>();

    /// <summary>
    /// Turns the Galaxy retrieve callbacks into a flag and a single promise created together with
    /// the listener.
    /// </summary>
    private class UserStatsAndAchievementsRetrieveListener : GlobalUserStatsAndAchievementsRetrieveListener
    {
        public bool Retrieved { get; private set; }
        public IPromise Callback => callback;
        private readonly Promise callback = new Promise();

        public override void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID)
        {
            Retrieved = true;
            callback.Resolve();
        }

        public override void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason)
        {
            // A failure leaves Retrieved false, so every later request keeps going to the queue.
            Retrieved = false;
            callback.Reject(new GalaxyInstance.Error($"Stats failure for user {userID.GetRealID()}: {failureReason.ToString()}"));
        }
    }

    public GOGAchievementsProvider()
    {
        // Init runs only after authentication resolves. Until then Retrieved is false, so every
        // request is queued.
        AuthListener.Callback.Then(Init);
    }

    public void SynchronizeEndingAchievements(List<EndingTypes> unlockedEndings)
    {
        TryManipulateStats(
            onStatsRetrieved: () =>
            {
                foreach (EndingTypes endingType in unlockedEndings)
                {
                    try
                    {
                        UnlockEndingAchievement(endingType);
                    }
                    catch (GalaxyInstance.Error e)
                    {
                        // One failing unlock does not skip the endings after it.
                        Debug.LogWarning(e);
                    }
                }
            }, 
            onStatsNotRetrieved: () =>
            {
                // Duplicates are not filtered. An ending requested twice before stats arrive is
                // queued twice and unlocked twice during the flush.
                endingsToSynchronize.AddRange(unlockedEndings);
            });
    }

    public void UnlockAchievement(EndingTypes type)
    {
        TryManipulateStats(
            onStatsRetrieved: () =>
            {
                UnlockEndingAchievement(type);
            }, 
            onStatsNotRetrieved: () =>
            {
                endingsToSynchronize.Add(type);
            });
    }

    private void TryManipulateStats(Action onStatsRetrieved, Action onStatsNotRetrieved)
    {
        // Both conditions must hold; otherwise nothing is written and the request is queued.
        if (statsRetrivedListener.Retrieved && IsSignedIn)
        {
            try
            {
                onStatsRetrieved?.Invoke();
            }
            catch (GalaxyInstance.Error e)
            {
                Debug.LogWarning(e);
            }
        }
        else
        {
            onStatsNotRetrieved?.Invoke();
        }
    }

    private void UnlockEndingAchievement(EndingTypes ending)
    {
        Stats.SetAchievement(AchievementsUtils.ToAchievementID(ending));
    }

    private void Init()
    {
        Stats.RequestUserStatsAndAchievements();
        // A failure is only logged, so Retrieved stays false and the queue is never flushed.
        statsRetrivedListener.Callback.Then(OnStatsReceived, OnStatsFailure);
    }

    private void OnStatsFailure(Exception e)
    {
        Debug.LogError(e);
    }

    private void OnStatsReceived()
    {
        Debug.Log("Stats received");
        // The queue is swapped for an empty one first, so endings queued again are kept.
        List<EndingTypes> queuedEndings = endingsToSynchronize;
        endingsToSynchronize = new List<EndingTypes>();
        // This goes through TryManipulateStats, so if the user is signed out at this moment the
        // endings are queued again in the new list.
        SynchronizeEndingAchievements(queuedEndings);
        // Retrieved keeps its value after disposal because only the listener's own callbacks set
        // it, so later requests still write directly.
        statsRetrivedListener.Dispose();
    }

    public void ClearAll()
    {
        // Resets stats and achievements on the Galaxy side only; the local queue is left
        // untouched.
        Stats.ResetStatsAndAchievements();
    }

    private StatsAndAchievements Stats => GalaxyManager.Instance.StatsAndAchievements;

    private GalaxyManager.AuthenticationListener AuthListener => GalaxyManager.Instance.authListener;

    private bool IsSignedIn => GalaxyManager.Instance.IsSignedIn(false);
}
