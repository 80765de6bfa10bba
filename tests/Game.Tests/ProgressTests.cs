/*
 * Checks coins, diamonds and XP in SaveDBManager. Boot adds the currency, XP and chapter managers
 * before the save manager, in the order the start uses. One test checks that spending and earning
 * reach the saved record at once. The other saves progress, resets the engine and boots again to
 * read it back from LOCAL_SAVEDB.bin.
 */
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Coins, diamonds and the saved progress (SaveDBManager over SavedData's BinaryFormatter file).</summary>
    public class ProgressTests : Scene
    {
        static SaveDBManager Boot()
        {
            Add<CurrencyManager>();
            Add<XPManager>();
            Add<ChapterDBManager>();
            return Add<SaveDBManager>();
        }

        [Fact]
        public void CurrencySpendAndEarnAreSaved()
        {
            SaveDBManager save = Boot();
            CurrencyManager.Instance.incrementInGameCurrency(500);
            CurrencyManager.Instance.decrementInGameCurrency(120);
            CurrencyManager.Instance.incrementPremiumCurrency(7);
            CurrencyManager.Instance.decrementPremiumCurrency(2);

            // 500 - 120 leaves 380 coins and 7 - 2 leaves 5 diamonds, in both the manager and the
            // saved record.
            Assert.Equal(380, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(5, CurrencyManager.Instance.PremiumCurrency);
            Assert.Equal(380, save.saveDBRef.InGameCurrency);
            Assert.Equal(5, save.saveDBRef.premiumCurrency);
        }

        [Fact]
        public void ProgressIsReadBackByAFreshLaunch()
        {
            SaveDBManager first = Boot();
            Assert.True(first.saveDBRef.InGameCurrency == 0 && first.saveDBRef.gameXP == 0);
            // A fresh launch starts at zero and writes no file until progress is saved.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, "LOCAL_SAVEDB.bin")) == false);

            // What CharDBManager and MissionDBManager do at their start, with two roles and two chapters.
            first.initCharDataSaving(2);
            first.initChapterDataSaving(2, first._noOfMissionTypes);
            CurrencyManager.Instance.incrementInGameCurrency(250);
            XPManager.Instance.CurrentXP = 40;
            // XP is set directly on XPManager, so it is saved only when this call writes it; the
            // coins are saved by the increment itself.
            first.updateXPInSaveDB();
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(DataPath, "LOCAL_SAVEDB.bin")));

            // The reset drops every object, so the 250 coins and 40 XP can only come back from the
            // file on disk.
            Engine.Reset("StartUp");
            Boot();
            Assert.Equal(250, CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(40, XPManager.Instance.CurrentXP);
        }
    }
}
