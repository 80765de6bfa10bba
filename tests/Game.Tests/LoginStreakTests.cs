/*
 * Checks the login streak that AchievementHandler keeps. Launch stores the last login a number of
 * days back and brings up the timer, social adapters and handler together, runs one frame, and
 * returns the active social platform. It is launched next day, same day, and three days later.
 */
using System;
using CyvoTro.GooglePlayGameServices;
using GooglePlayGames;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The login streak: AchievementHandler counts login days on TimerManager's date as the start boots it.</summary>
    public class LoginStreakTests : Scene
    {
        static PlayGamesPlatform Launch(int daysSinceLastLogin)
        {
            // The last login is stored as DateTime.ToBinary text under "timeString".
            PlayerPrefs.SetString("timeString", DateTime.Now.AddDays(-daysSinceLastLogin).ToBinary().ToString());
            Engine.LoadObjects(() => { Add<TimerManager>(); Add<GPGSAdapter>(); Add<GameSocialAdapter>(); Add<AchievementHandler>(); });
            Engine.Frame();
            // The cast throws if the adapters set a different social platform.
            return (PlayGamesPlatform)Social.Active;
        }

        [Fact]
        public void NextDayExtendsTheStreakAndALaterDayStartsItAgain()
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_USER, 3);
            SavedData.StoreData(SavedData.INT_PREF.PREF_LOGGED_IN, 4);
            PlayGamesPlatform platform = Launch(1);
            Assert.Equal(4, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_USER));
            // Next day: the streak goes from 3 to 4, and the login count goes from 4 to 5.
            Assert.Equal(5, SavedData.GetData(SavedData.INT_PREF.PREF_LOGGED_IN));
            // The tiers are reported as the game starts, before anyone can sign in, so they are dropped.
            Assert.Empty(platform.Achievements);

            Engine.Reset("StartUp");
            // A second launch on the same day changes neither count.
            Launch(0);
            Assert.Equal(4, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_USER));
            Assert.Equal(5, SavedData.GetData(SavedData.INT_PREF.PREF_LOGGED_IN));

            Engine.Reset("StartUp");
            Launch(3);
            // Three days later the streak restarts at 1 while the login count still rises to 6.
            Assert.Equal(1, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_USER));
            Assert.Equal(6, SavedData.GetData(SavedData.INT_PREF.PREF_LOGGED_IN));
        }
    }
}
