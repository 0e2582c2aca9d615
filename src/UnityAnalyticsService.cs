/*
 * Sends Unity Analytics custom events built from game data, logs each send at debug level and
 * reports whether Unity returned Ok. Each event type keeps one parameter dictionary that is reused
 * across sends, so a key set by an earlier send of that type stays until it is overwritten.
 */
using System.Collections.Generic;
using UnityEngine;
using Analytics = UnityEngine.Analytics;
using Bridavia.Services;

public class UnityAnalyticsService : IAnalyticsService
{
    private ILogService log;

    private const string EVENT_LOG_MESSAGE = "Analytics Event sent: {0}\nparameters: \n{1}\nresult: {2}";

    private readonly Dictionary<AnalyticsEvents, Dictionary<string, object>> analyticsParameters = new Dictionary<AnalyticsEvents, Dictionary<string, object>>();

    public UnityAnalyticsService()
    {
        log = Bridavia.Core.Log;
    }

    public bool SendEndingUnlockedEvent(AE_EndingUnlocked endingUnlocked)
    {
        var parameters = GetParameters(AnalyticsEvents.EndingUnlocked);

        parameters["ending_type"] = endingUnlocked.endingType.ToString();
        parameters["endings_unlocked"] = endingUnlocked.endingsUnlocked;
        parameters["items_obtained"] = endingUnlocked.itemsObtained;
        parameters["playing_time"] = endingUnlocked.playingTime;

        return SendEvent(AnalyticsEvents.EndingUnlocked, parameters);
    }

    public bool SendFTUXEvent(string id) {
        var parameters = GetParameters(AnalyticsEvents.FTUX);

        parameters["id"] = id;

        return SendEvent(AnalyticsEvents.FTUX, parameters);
    }

    private bool SendEvent(AnalyticsEvents analyticsEvent, Dictionary<string, object> parameters)
    {
        // The event name is the enum member's name.
        var result = Analytics.Analytics.CustomEvent(analyticsEvent.ToString(), parameters);
        log.Debug(EVENT_LOG_MESSAGE, analyticsEvent, parameters.ToDebugString(), result);
        // Any result other than Ok, such as a throttled request or disabled analytics, yields
        // false.
        return result == Analytics.AnalyticsResult.Ok;
    }

    private Dictionary<string, object> GetParameters(AnalyticsEvents analyticsEvent)
    {
        // Creates the dictionary on the first use of each event type.
        if (!analyticsParameters.ContainsKey(analyticsEvent))
        {
            analyticsParameters.Add(analyticsEvent, new Dictionary<string, object>());
        }
        return analyticsParameters[analyticsEvent];
    }
}
