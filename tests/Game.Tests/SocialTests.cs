/*
 * Exercises GameSocialAdapter and FacebookAdapter against Social.Active and FB. Scores and
 * achievements are read back from the PlayGamesPlatform the adapters install. The share flow is
 * checked as a login first, then a reward. StartPlayGames and SignIn follow a fixed order: the
 * adapters are added, a frame lets them start, then a login is made and answered on the next
 * frame. Each test builds its own objects.
 */
using CyvoTro.GooglePlayGameServices;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sign-in, leaderboard, achievements and the Facebook share over the sign-in stand-ins.</summary>
    public class SocialTests : Scene
    {
        /// <summary>Play Games as the StartUp scene starts it.</summary>
        static PlayGamesPlatform StartPlayGames()
        {
            Add<GPGSAdapter>();
            Add<GameSocialAdapter>();
            Engine.Frame();
            // The cast works only if GPGSAdapter made Play Games the active social platform during
            // the frame above.
            return (PlayGamesPlatform)Social.Active;
        }

        /// <summary>The player signs in through the game; the service answers on the next frame.</summary>
        static void SignIn()
        {
            GameSocialAdapter.Instance.Login(false, false);
            Engine.Frame();
        }

        [Fact]
        public void LeaderboardScoreReachesTheServiceOnlyOnceSignedIn()
        {
            PlayGamesPlatform platform = StartPlayGames();
            // This score of 10 is sent before sign-in. The single recorded entry below shows it
            // was dropped, not kept and sent later.
            GameSocialAdapter.Instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID", 10);
            SignIn();
            GameSocialAdapter.Instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID", 1234);

            Assert.True(GameSocialAdapter.Instance.Authenicated);
            // The recorded tuple holds the leaderboard id, the local player id and the score as a
            // long.
            Assert.Equal(("YOUR_LEADERBOARD_ID", Local.LocalPlayerId, 1234L), Assert.Single(platform.Scores));
        }

        [Fact]
        public void SavedHostagesUnlocksATierFromItsThresholdOnly()
        {
            PlayGamesPlatform platform = StartPlayGames();
            SignIn();
            AchievementHandler handler = Add<AchievementHandler>();

            // At 19 saved hostages nothing is reported. At 20 exactly one tier unlocks with
            // progress 100, so 20 is that tier's threshold.
            SavedData.StoreData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES, 19);
            handler.SavedHostages(SavedData.GetData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES));
            Assert.Empty(platform.Achievements);

            SavedData.StoreData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES, 20);
            handler.SavedHostages(SavedData.GetData(SavedData.INT_PREF.PREF_SAVED_HOSTAGES));
            Assert.Equal(new[] { VelreVel.GPGSIds.achievement_saved_4_10_hostages }, platform.Achievements.Keys);
            Assert.Equal(100, platform.Achievements[VelreVel.GPGSIds.achievement_saved_4_10_hostages]);
        }

        [Fact]
        public void MissionShareLogsInFirstThenGrantsItsCoinsAndTellsTheScreen()
        {
            // All the managers and MainMenu are added before the frame below that starts them.
            Add<CurrencyManager>();
            Add<XPManager>();
            Add<ChapterDBManager>();
            Add<SaveDBManager>();
            Add<MainMenu>();
            Add<FacebookAdapter>();
            int completed = 0;
            // The event is static, so the handler is removed in finally; otherwise it would
            // outlive this test.
            MenuBase.ShareCompletedAction onShared = () => completed++;
            MenuBase.OnShareCompletedEvent += onShared;
            try
            {
                Engine.Frame();
                Assert.True(MainMenu.Instance.ActivateFbBtn);

                // The first call only logs in. Half a second later FB reports a login and the
                // Facebook button is turned off, but no completion fires and no coins are given.
                FacebookAdapter.Instance.CalledShareLink(40);
                Engine.Advance(0.5f);
                Assert.True(FB.IsLoggedIn);
                Assert.False(MainMenu.Instance.ActivateFbBtn);
                Assert.Equal(0, completed);
                Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);

                // The second call, now logged in, shares. The completion fires once and the 40
                // passed in is added to the in-game currency.
                FacebookAdapter.Instance.CalledShareLink(40);
                Engine.Advance(0.5f);
                Assert.Equal(1, completed);
                Assert.Equal(40, CurrencyManager.Instance.CurrentIngameCurrency);
            }
            finally
            {
                MenuBase.OnShareCompletedEvent -= onShared;
            }
        }
    }
}
