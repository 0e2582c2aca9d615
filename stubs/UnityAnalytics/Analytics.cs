// Stand-in for Unity Analytics (UnityEngine.Analytics): plain stand-in. Custom events are recorded,
// with a copy of their parameters, instead of being sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>Stand-in only: every custom event sent, oldest first.</summary>
        public static readonly List<(string name, Dictionary<string, object> parameters)> SentEvents = new List<(string, Dictionary<string, object>)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            SentEvents.Add((customEventName, new Dictionary<string, object>(eventData)));
            return AnalyticsResult.Ok;
        }
    }
}
