using System;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;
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
            PlayerPrefs.SetString("DailyRewardTimeStamp", DateTime.Now.AddDays(-daysSinceReward).ToBinary().ToString());
            Add<InternetReachabilityVerifier>();
            Managers();
            DailyBonusPopup bonus = Popup<DailyBonusPopup>("PfDailyBonus");
            GameObject prefab = bonus.gameObject;
            Set(bonus, "_TextCoinDay", Array.ConvertAll(new int[5], _ => prefab.AddComponent<Text>()));
            Set(bonus, "_TextButton", Array.ConvertAll(new int[5], _ => prefab.AddComponent<Text>()));
            Set(bonus, "_Image", Array.ConvertAll(new int[5], _ => prefab.AddComponent<Image>()));
            Button[] buttons = Array.ConvertAll(new int[5], _ => prefab.AddComponent<Button>());
            foreach (Button button in buttons) button.image = prefab.AddComponent<Image>();
            Set(bonus, "_Button", buttons);
            for (int i = 1; i <= 5; i++) Set(bonus, "dayGroup" + i, prefab.AddComponent<CanvasGroup>());
            // The birthday greeting that follows a reward in late December.
            Popups(bonus, Popup<GenericPopup>("PfPopupQuit", "_TextTitle"));
            DailyBonusController controller = Add<DailyBonusController>();
            Engine.Frame();
            return controller;
        }

        [Fact]
        public void ANextDayLaunchAdvancesTheStreakAndALaterOneStartsAgain()
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 2);
            DailyBonusController controller = Launch(1);
            Assert.Equal(3, SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY));
            Assert.Equal("COLLECT", PopupManager.Instance.GetComponentInChildren<DailyBonusPopup>().ButtonText3);

            controller.Result(1);
            Assert.Equal(500, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Empty(Engine.Exceptions);

            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 3);
            Launch(3);
            Assert.Equal(1, SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY));
            Assert.Equal("COLLECT", PopupManager.Instance.GetComponentInChildren<DailyBonusPopup>().ButtonText1);
        }
    }
}
