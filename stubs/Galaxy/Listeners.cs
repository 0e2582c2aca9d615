// Stand-in for the GOG Galaxy SDK (Galaxy.Api) global listeners: plain stand-in. A global listener
// receives the SDK's answers from its construction until it is disposed.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    /// <summary>
    /// Each listener joins its class's static list when constructed and leaves it on Dispose.
    /// </summary>
    public interface IUserStatsAndAchievementsRetrieveListener
    {
        public enum FailureReason { FAILURE_REASON_UNDEFINED, FAILURE_REASON_CONNECTION_FAILURE }
    }

    public abstract class GlobalUserStatsAndAchievementsRetrieveListener : IUserStatsAndAchievementsRetrieveListener, IDisposable
    {
        internal static readonly List<GlobalUserStatsAndAchievementsRetrieveListener> listeners = new List<GlobalUserStatsAndAchievementsRetrieveListener>();

        protected GlobalUserStatsAndAchievementsRetrieveListener() { listeners.Add(this); }

        public abstract void OnUserStatsAndAchievementsRetrieveSuccess(GalaxyID userID);
        public abstract void OnUserStatsAndAchievementsRetrieveFailure(GalaxyID userID, IUserStatsAndAchievementsRetrieveListener.FailureReason failureReason);

        public void Dispose() => listeners.Remove(this);
    }

    public abstract class GlobalAuthListener : IDisposable
    {
        internal static readonly List<GlobalAuthListener> listeners = new List<GlobalAuthListener>();

        protected GlobalAuthListener() { listeners.Add(this); }

        public abstract void OnAuthSuccess();

        public void Dispose() => listeners.Remove(this);
    }
}
