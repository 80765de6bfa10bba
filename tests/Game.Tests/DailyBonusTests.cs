/*
 * Checks the daily bonus streak. Launch resets the engine and stores the last reward time a number
 * of days back, then boots the managers, popups and controller for one frame. A gap of one day
 * moves the saved day forward and marks the next slot COLLECT. A longer gap drops the streak back
 * to day 1.
 */
using System;
using NorraLio.Popup;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The daily bonus streak: DailyBonusController on TimerManager's date, with its DailyBonusPopup.</summary>
    public class DailyBonusTests : MenuScene
    {
        static DailyBonusController Launch(int daysSinceReward)
        {
            Engine.Reset("StartUp");
            // Stored as DateTime.ToBinary text, the form in which the controller reads it back.
            PlayerPrefs.SetString("DailyRewardTimeStamp", DateTime.Now.AddDays(-daysSinceReward).ToBinary().ToString());
            Add<InternetReachabilityVerifier>();
            Managers();
            Popups();
            DailyBonusController controller = Add<DailyBonusController>();
            Engine.Frame();
            return controller;
        }

        [Fact]
        public void ANextDayLaunchAdvancesTheStreakAndALaterOneStartsAgain()
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 2);
            // Day 2 a day later becomes day 3, so the popup's third button reads COLLECT.
            DailyBonusController controller = Launch(1);
            Assert.Equal(3, SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY));
            Assert.Equal("COLLECT", PopupManager.Instance.GetComponentInChildren<DailyBonusPopup>().ButtonText3);

            // Collecting with action 1 adds 500 coins, starting from zero.
            controller.Result(1);
            Assert.Equal(500, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Empty(Engine.Exceptions);

            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 3);
            // A three-day gap resets the stored day 3 to 1.
            Launch(3);
            Assert.Equal(1, SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY));
            Assert.Equal("COLLECT", PopupManager.Instance.GetComponentInChildren<DailyBonusPopup>().ButtonText1);
        }
    }
}
