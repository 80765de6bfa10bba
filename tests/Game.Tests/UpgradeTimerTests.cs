/*
 * Follows one gun upgrade through UIUpgradeGroup. Buying with coins starts a wait kept by
 * TimerManager, and the timer group shows until the wait ends. Equipping then writes the new level
 * to SaveDBManager, while paying diamonds on the timer ends the wait at once. Build wires the
 * managers, popups, StartUp hero data and an upgrade screen with six stat slots, keeping each UI
 * object inactive until its fields are set. ShownGroup reports which of the four child groups is
 * active, and Confirm answers the confirm popup each purchase opens.
 */
using System.Collections.Generic;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Upgrades with wait timers: UIUpgradeGroup over CharUpgradeManager, with the timer kept by TimerManager.</summary>
    public class UpgradeTimerTests : MenuScene
    {
        /// <summary>A component on an inactive object, so its inspector fields can be set before it wakes.</summary>
        static T Inactive<T>() where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>The upgrade screen's panel for the start's selected hero (the first agent, whose first upgrade is its gun).</summary>
        static UIUpgradeGroup Build()
        {
            Managers();
            Add<EnergyManager>();
            Add<StateController>();
            Add<CharUpgradeManager>();
            Add<AchievementHandler>();
            Popups();
            FromStart<CharDBManager>();
            FromStart<GameHeroManager>();

            UIUpgrade screen = Inactive<UIUpgrade>();
            StatsScreenHandler stats = screen.gameObject.AddComponent<StatsScreenHandler>();
            List<StatsScreenHandler.StatsDataContainer> slots = new List<StatsScreenHandler.StatsDataContainer>();
            // One slot per stat, casting 0 through 5 to CharDBManager.Stats, each with two Images
            // and a Text.
            for (int i = 0; i < 6; i++)
                slots.Add(new StatsScreenHandler.StatsDataContainer((CharDBManager.Stats)i, screen.gameObject.AddComponent<Image>(), screen.gameObject.AddComponent<Image>(), screen.gameObject.AddComponent<Text>()));
            Set(stats, "mStatsDataContainerList", slots);
            Set(screen, "mStatScreenHandlerRef", stats);

            // Children in order: buy, timer, equip and maxed-out groups.
            UIUpgradeGroup panel = Inactive<UIUpgradeGroup>();
            for (int i = 0; i < 4; i++) new GameObject("Group" + i).transform.SetParent(panel.transform, false);
            GameObject board = new GameObject("LevelBoard", typeof(Text));
            Set(panel, "_UpgradeLevelBoard", board);
            Set(panel, "_UIUpgradeRef", screen);
            foreach (string text in new[] { "_CoinAmount", "_CoinTime", "_DiamondAmount", "_DiamondTime", "_TimerText", "_TimerCoinAmtText", "_EquipUiLevelNoText" })
                Set(panel, text, panel.gameObject.AddComponent<Text>());
            panel.gameObject.SetActive(true);
            // This frame lets every added manager and the panel start before a test uses them.
            Engine.Frame();
            return panel;
        }

        static int ShownGroup(UIUpgradeGroup panel)
        {
            // Returns the index of the first active group, or -1 when none is shown.
            for (int i = 0; i < 4; i++) if (panel.transform.GetChild(i).gameObject.activeSelf) return i;
            return -1;
        }

        /// <summary>Says yes on the confirm popup just shown (a frame on, the popups hidden before are gone).</summary>
        static void Confirm()
        {
            Engine.Frame();
            PopupManager.Instance.GetComponentInChildren<ConfirmActionPopup>().PopupAction(1);
        }

        [Fact]
        public void AnUpgradeLevelArrivesAfterItsWaitOrAtOnceForDiamonds()
        {
            UIUpgradeGroup panel = Build();
            // Starts with 700 coins and 5 diamonds. The first coin upgrade costs 200 (700 to 500)
            // and the second costs 500 (500 to 0). The diamond skip takes all 5.
            CurrencyManager.Instance.incrementInGameCurrency(700);
            CurrencyManager.Instance.incrementPremiumCurrency(5);
            panel.ShowBuyUI(0);
            Assert.Equal(0, ShownGroup(panel));

            panel.OnCoinButtonClicked();
            Confirm();
            Assert.Equal(500, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(1, ShownGroup(panel));
            // The wait ends between 59 and 61 seconds, when the equip group appears. The item's
            // upgrade level stays 0 until it is equipped.
            Engine.Advance(59);
            Assert.Equal(1, ShownGroup(panel));
            Engine.Advance(2);
            Assert.Equal(2, ShownGroup(panel));
            Assert.Equal(0, CharUpgradeManager.Instance.getItemUpgradeLevel(0, 0, 0));

            // Equipping saves level 1 and raises the gun power to 20.
            panel.OnEquipButtonClicked();
            Assert.Equal(1, SaveDBManager.Instance.getUpgradeLevelofItemFromSaveDB(0, 0, 0));
            Assert.Equal(20, CharDBManager.Instance.getGunPower(0, 0));

            panel.OnCoinButtonClicked();
            Confirm();
            Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(1, ShownGroup(panel));
            // The timer button, pressed during the second wait, pays diamonds and skips the wait.
            // Level 2 is saved with no equip step, gun power becomes 30, and the panel goes back
            // to the buy group.
            panel.OnTimerButtonClicked();
            Confirm();
            Assert.Equal(0, CurrencyManager.Instance.PremiumCurrency);
            Assert.Equal(2, SaveDBManager.Instance.getUpgradeLevelofItemFromSaveDB(0, 0, 0));
            Assert.Equal(30, CharDBManager.Instance.getGunPower(0, 0));
            Assert.Equal(0, ShownGroup(panel));
            // No component logged an exception at any point in the whole flow.
            Assert.Empty(Engine.Exceptions);
        }
    }
}
