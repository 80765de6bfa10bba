// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms):
// a sign-in service, plain. The local player's sign-in succeeds; reported scores (with the player
// who reported them) and achievement progress are kept in memory where a test can read them. The
// service answers on the next frame, as the real ones answer later; a fresh engine is a fresh run
// of the game, with the default platform and no one signed in.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityStandIn;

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
        /// <summary>The id of the device's one player.</summary>
        internal const string LocalPlayerId = "local-player";

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                Engine.Answer(() =>
                {
                    authenticated = true;
                    callback?.Invoke(true);
                });
            }
        }

        readonly LocalUser mUser = new LocalUser();

        /// <summary>Progress reported per achievement id.</summary>
        internal readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        /// <summary>Every score reported, in order, with its leaderboard and the signed-in player.</summary>
        internal readonly List<(string board, string player, long score)> Scores = new List<(string, string, long)>();

        public ILocalUser localUser { get { return mUser; } }

        internal void SignOut() { mUser.authenticated = false; }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = mUser.authenticated;
            if (ok) Achievements[achievementID] = progress;
            Engine.Answer(() => callback?.Invoke(ok));
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = mUser.authenticated;
            if (ok) Scores.Add((board, LocalPlayerId, score));
            Engine.Answer(() => callback?.Invoke(ok));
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

        static Social() { Engine.Resetting += () => sActive = null; }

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
