// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms):
// a sign-in service, plain. The local player's sign-in succeeds; reported scores and
// achievement progress are kept in memory where a test can read them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    /// <summary>The device's own platform: one local player, everything kept in memory.</summary>
    public class Local : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        readonly LocalUser mUser = new LocalUser();

        /// <summary>Progress reported per achievement id.</summary>
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        /// <summary>Every score reported, per leaderboard id, in order.</summary>
        public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

        public ILocalUser localUser { get { return mUser; } }

        internal void SignOut() { mUser.authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = mUser.authenticated;
            if (ok) Achievements[achievementID] = progress;
            callback?.Invoke(ok);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = mUser.authenticated;
            if (ok)
            {
                if (!Scores.TryGetValue(board, out List<long> list)) Scores[board] = list = new List<long>();
                list.Add(score);
            }
            callback?.Invoke(ok);
        }

        public void ShowAchievementsUI() { }
        public void ShowLeaderboardUI() { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform sActive;

        public static ISocialPlatform Active
        {
            get { return sActive ?? (sActive = new Local()); }
            set { sActive = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
