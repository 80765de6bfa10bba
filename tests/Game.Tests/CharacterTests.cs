/*
 * Buys character 1 of role 1 with coins on the career screen. The test boots the databases,
 * achievements, analytics and popups, then brings the first chapter's agent mission count to two,
 * the same count that MenuScene.Managers sets. The panel is built with its inspector fields set by
 * reflection and shows the buy button for slot 1. The player first has one coin too few, then the
 * exact price, so both the refusal and the purchase are checked.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Characters: buying one with coins on the career screen (UICareerSelection over CharDBManager, CurrencyManager and SaveDBManager).</summary>
    public class CharacterTests : DatabaseScene
    {
        [Fact]
        public void BuyingACharacterWithCoinsTakesItsPriceAndMarksItPurchasedUnlessCoinsAreShort()
        {
            BootDatabases();
            Add<AchievementHandler>();
            Add<CommonAnalyticAdapter>();
            Popups();
            Engine.Frame();
            // The mission index comes from the chapter table rather than a fixed number, so a
            // reordered table still finds the agent mission.
            int agent = ChapterDBManager.Instance.GetMissionIndex(0, ChapterDBManager.MissionType.AGENT);
            ChapterDBManager.Instance.incrementMissions(0, agent);
            ChapterDBManager.Instance.incrementMissions(0, agent);
            CharDBManager chars = CharDBManager.Instance;
            // The role the career panel acts on when its buy button is pressed.
            chars.mCurrentRoleSelectedTemp = 1;
            UICareerSelection career = CareerPanel();
            career.ShowBuyButtonUI(1);
            // The price is read after the buy button is shown, for the same role and slot.
            int price = chars.getCharCost(1, 1);

            // One coin short: a generic popup appears in place of the confirmation, and the slot
            // stays at state 0.
            CurrencyManager.Instance.incrementInGameCurrency(price - 1);
            career.OnCoinButtonClicked();
            Assert.NotNull(Object.FindObjectOfType<GenericPopup>());
            Assert.Null(Object.FindObjectOfType<ConfirmActionPopup>());
            Assert.Equal(0, chars.getCharAvailabilityState(1, 1));

            // Brings coins to exactly the price, so confirming with action 1 leaves 0 in both the
            // currency manager and the save, and the slot at EQUIP in memory and in the save.
            CurrencyManager.Instance.incrementInGameCurrency(1);
            career.OnCoinButtonClicked();
            Object.FindObjectOfType<ConfirmActionPopup>().PopupAction(1);
            Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(0, SaveDBManager.Instance.saveDBRef.InGameCurrency);
            Assert.Equal(chars.EQUIP, chars.getCharAvailabilityState(1, 1));
            Assert.Equal(chars.EQUIP, SaveDBManager.Instance.getCharAvailabilityfromSaveDB(1, 1));
        }

        /// <summary>The career screen's slot panel with its buy, equip and price controls.</summary>
        static UICareerSelection CareerPanel()
        {
            // Set walks base types and throws ArgumentException on a missing field, so a renamed
            // inspector field fails here and not inside the purchase.
            GameObject panel = new GameObject("UICareerSelection");
            UICareerSelection career = panel.AddComponent<UICareerSelection>();
            foreach (string button in new[] { "_Equipped", "_Equip", "_BuyButtonCoins", "_BuyButtonDaimond" }) Set(career, button, new GameObject(button));
            foreach (string text in new[] { "_Coin_Value", "_Diamond_Value", "_ChapterNum", "_ChapterNumDaimond" }) Set(career, text, new GameObject(text).AddComponent<Text>());
            return career;
        }
    }
}
