/*
 * Checks that shop buttons pay out only once UnityPurchasing approves the purchase. A click
 * without approval changes nothing, and the same click after ApproveNextPurchase grants the pack.
 * Shop wires up the managers, an IAPAdapter holding the StartUp pack data, and CommonIAPAdapter,
 * then one frame lets them start before buying. One test follows a coin pack into CurrencyManager.
 * The other follows the ads-free pack into the saved preference and the interstitial display.
 */
using Heyzap;
using UnityEngine.Purchasing;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>In-app purchases: the shop buttons (CommonIAPAdapter) through IAPAdapter to the Unity IAP stand-in.</summary>
    public class StoreTests : MenuScene
    {
        /// <summary>The store, with the pack amounts the StartUp scene holds, and its shop buttons.</summary>
        static CommonIAPAdapter Shop()
        {
            Managers();
            FromStart<IAPAdapter>();
            return Add<CommonIAPAdapter>();
        }

        [Fact]
        public void ACoinPackGrantsItsCoinsOnlyOncePaid()
        {
            CommonIAPAdapter shop = Shop();
            Engine.Frame();
            // The 17 entries in _Currency show that the StartUp amounts were loaded.
            Assert.Equal(17, IAPAdapter.Instance._Currency.Count);

            shop.OnFirstCoinButtonClicked();
            Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);

            // The repeat click after approval is the one that pays: exactly the first _Coinlist
            // amount is added, and premium currency stays at 0.
            UnityPurchasing.ApproveNextPurchase();
            shop.OnFirstCoinButtonClicked();
            Assert.Equal(IAPAdapter.Instance._Coinlist[0], CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(0, CurrencyManager.Instance.PremiumCurrency);
        }

        [Fact]
        public void TheAdsFreePackEndsTheInterstitialsOnlyOncePaid()
        {
            CommonIAPAdapter shop = Shop();
            HeyZapAdapter ads = Add<HeyZapAdapter>();
            int adsFree = 0, shown = 0;
            IAPAdapter.OnAdsFreeEvent += () => adsFree++;
            Engine.Frame();
            // Counts only the "show" state, so other display callbacks are not counted.
            HZInterstitialAd.SetDisplayListener((state, tag) => shown += state == "show" ? 1 : 0);

            shop.OnSixthCoinButtonClicked();
            Assert.True(adsFree == 0 && SavedData.GetData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE) != 1);

            UnityPurchasing.ApproveNextPurchase();
            shop.OnSixthCoinButtonClicked();
            Assert.True(adsFree == 1 && SavedData.GetData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE) == 1);
            // The ad is still reported as available, so the zero count below comes from the
            // ads-free state blocking ShowHeyZap, not from a missing ad.
            Assert.True(HZInterstitialAd.IsAvailable());
            ads.ShowHeyZap();
            Assert.Equal(0, shown);
        }
    }
}
