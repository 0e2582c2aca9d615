// Stand-in for the GOG Galaxy SDK (Galaxy.Api): plain stand-in for a platform service. Sign-in
// succeeds at once; achievements set are recorded and can be read back. Answers reach the global
// listeners on the next ProcessData, as the SDK delivers them.
using System;
using System.Collections.Generic;

namespace Galaxy.Api
{
    public static class GalaxyInstance
    {
        static readonly UserStandIn user = new UserStandIn();
        static readonly StatsStandIn stats = new StatsStandIn();
        static readonly List<Action> pending = new List<Action>();

        public class Error : Exception
        {
            public Error(string message) : base(message) { }
        }

        public static IUser User() => user;
        public static IStats Stats() => stats;

        /// <summary>Delivers the answers queued since the last call to the listeners alive now.</summary>
        public static void ProcessData()
        {
            var due = pending.ToArray();
            pending.Clear();
            foreach (var answer in due) answer();
        }

        /// <summary>Ends the session: signs out and drops the listeners and pending answers. The
        /// achievements stay recorded, as on the platform's side.</summary>
        public static void Shutdown()
        {
            user.signedIn = false;
            stats.retrieved = false;
            pending.Clear();
            GlobalAuthListener.listeners.Clear();
            GlobalUserStatsAndAchievementsRetrieveListener.listeners.Clear();
        }

        class UserStandIn : IUser
        {
            internal bool signedIn;
            readonly GalaxyID id = new GalaxyID(1);

            public GalaxyID GetGalaxyID() => id;
            public bool SignedIn() => signedIn;

            public void SignInGalaxy()
            {
                signedIn = true;
                pending.Add(() => { foreach (var l in GlobalAuthListener.listeners.ToArray()) l.OnAuthSuccess(); });
            }
        }

        class StatsStandIn : IStats
        {
            internal readonly HashSet<string> achievements = new HashSet<string>();
            internal bool retrieved;

            public void RequestUserStatsAndAchievements()
            {
                pending.Add(() =>
                {
                    retrieved = user.signedIn;
                    foreach (var l in GlobalUserStatsAndAchievementsRetrieveListener.listeners.ToArray())
                        if (retrieved) l.OnUserStatsAndAchievementsRetrieveSuccess(user.GetGalaxyID());
                        else l.OnUserStatsAndAchievementsRetrieveFailure(user.GetGalaxyID(), IUserStatsAndAchievementsRetrieveListener.FailureReason.FAILURE_REASON_UNDEFINED);
                });
            }

            public void SetAchievement(string name)
            {
                if (!retrieved) throw new Error("Stats and achievements were not retrieved");
                achievements.Add(name);
            }

            public bool IsAchievementUnlocked(string name) => achievements.Contains(name);
            public void StoreStatsAndAchievements() { }

            public void ResetStatsAndAchievements()
            {
                achievements.Clear();
            }
        }
    }

    public interface IUser
    {
        void SignInGalaxy();
        bool SignedIn();
        GalaxyID GetGalaxyID();
    }

    public interface IStats
    {
        void RequestUserStatsAndAchievements();
        void SetAchievement(string name);
        void StoreStatsAndAchievements();
        void ResetStatsAndAchievements();
        /// <summary>Stand-in only: reads back an achievement set earlier.</summary>
        bool IsAchievementUnlocked(string name);
    }

    public class GalaxyID
    {
        readonly ulong realId;
        public GalaxyID(ulong realId) { this.realId = realId; }
        public ulong GetRealID() => realId;
    }
}
