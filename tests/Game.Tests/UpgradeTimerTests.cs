using System.Collections.Generic;
using System.Linq;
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

        /// <summary>The upgrade screen's panel for one hero whose only upgrade, gun power, has the given levels (one unless said): each 100 coins and a 60 s wait.</summary>
        static UIUpgradeGroup Build(int levels = 1)
        {
            Managers();
            Add<EnergyManager>();
            Add<StateController>();
            Add<CharUpgradeManager>();
            Popups();

            GameObject catalogue = Engine.CreatePrefab("CharDB");
            catalogue.AddComponent<CharDBInfo>().characterRoles = new List<CharacterDBStructure.CharacterSubCategory>
                { new CharacterDBStructure.CharacterSubCategory { characterList = new List<CharStructure> { new CharStructure { characterName = "Agent", gunPower = 10 } } } };
            CharDBManager characters = Inactive<CharDBManager>();
            characters.singlecharDB = catalogue;
            characters.gameObject.SetActive(true);

            GameObject hero = Engine.CreatePrefab("Hero");
            hero.AddComponent<CharAssetInfo>().upgrades = new List<SubCharacterStructure.CharacterSubCategory>
            {
                new SubCharacterStructure.CharacterSubCategory { upgradeLevels = Enumerable.Range(0, levels).Select(i => new SubCharacterStructure.UpgradeStructure { upgradeName = "Power",
                    upgradeStat = CharDBManager.Stats.GUN_POWER, statIncrementVal = 5, costInCoins = "100", premiumCost = "10", arrivalTime = 60, arrivalTimeCost = 2 }).ToList() }
            };
            GameHeroManager heroes = Inactive<GameHeroManager>();
            Set(heroes, "firstChar", hero);
            heroes.gameObject.SetActive(true);

            UIUpgrade screen = Inactive<UIUpgrade>();
            StatsScreenHandler stats = screen.gameObject.AddComponent<StatsScreenHandler>();
            List<StatsScreenHandler.StatsDataContainer> slots = new List<StatsScreenHandler.StatsDataContainer>();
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
            Engine.Frame();
            return panel;
        }

        static int ShownGroup(UIUpgradeGroup panel)
        {
            for (int i = 0; i < 4; i++) if (panel.transform.GetChild(i).gameObject.activeSelf) return i;
            return -1;
        }

        /// <summary>Buys the shown level with coins through the confirm popup.</summary>
        static void BuyWithCoins(UIUpgradeGroup panel)
        {
            panel.OnCoinButtonClicked();
            PopupManager.Instance.GetComponentInChildren<ConfirmActionPopup>().PopupAction(1);
        }

        [Fact]
        public void ACoinUpgradeRaisesTheLevelOnlyAfterItsWait()
        {
            UIUpgradeGroup panel = Build();
            CurrencyManager.Instance.incrementInGameCurrency(150);
            panel.ShowBuyUI(0);
            Assert.Equal(0, ShownGroup(panel));

            BuyWithCoins(panel);
            Assert.Equal(50, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(1, ShownGroup(panel));
            Assert.Equal(0, CharUpgradeManager.Instance.getItemUpgradeLevel(0, 0, 0));

            Engine.Advance(30);
            Assert.Equal(1, ShownGroup(panel));
            Engine.Advance(31);
            Assert.Equal(2, ShownGroup(panel));
            Assert.Equal(0, CharUpgradeManager.Instance.getItemUpgradeLevel(0, 0, 0));

            panel.OnEquipButtonClicked();
            Assert.Equal(1, CharUpgradeManager.Instance.getItemUpgradeLevel(0, 0, 0));
            Assert.Equal(1, SaveDBManager.Instance.getUpgradeLevelofItemFromSaveDB(0, 0, 0));
            Assert.Equal(15, CharDBManager.Instance.getGunPower(0, 0));
            Assert.Equal(3, ShownGroup(panel));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheNextLevelBoughtRightAfterEquippingStartsItsWait()
        {
            UIUpgradeGroup panel = Build(2);
            CurrencyManager.Instance.incrementInGameCurrency(200);
            panel.ShowBuyUI(0);
            BuyWithCoins(panel);
            Engine.Advance(61);
            panel.OnEquipButtonClicked();

            BuyWithCoins(panel);
            Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(1, ShownGroup(panel));
        }
    }
}
