// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): a sign-in service, plain.
// Activate makes it Social.Active; it is the engine stand-in's local platform with the
// Play Games calls the game makes on top.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        /// <summary>The leaderboard the leaderboard screen opens on.</summary>
        internal string DefaultLeaderboard { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public new void SignOut() { base.SignOut(); }
        public void SetDefaultLeaderboardForUI(string lbid) { DefaultLeaderboard = lbid; }
        public void ShowLeaderboardUI(string lbId) { }
    }
}
