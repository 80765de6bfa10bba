using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>In-app purchases: the shop buttons (CommonIAPAdapter) through IAPAdapter to the Unity IAP stand-in.</summary>
    public class StoreTests : MenuScene
    {
        [Fact]
        public void ACoinPackGrantsItsCoinsOnlyOncePaid()
        {
            Managers();
            IAPAdapter store = Add<IAPAdapter>();
            // The pack amounts the scene holds, in product order.
            store._Coinlist = new List<int> { 1000, 2500, 6000, 13000, 28000, 60000, 10, 25, 60, 130, 280, 600, 3, 3, 3, 3, 5 };
            CommonIAPAdapter shop = Add<CommonIAPAdapter>();
            Engine.Frame();
            Assert.Equal(17, store._Currency.Count);

            shop.OnFirstCoinButtonClicked();
            Assert.Equal(0, CurrencyManager.Instance.CurrentIngameCurrency);

            UnityPurchasing.ApproveNextPurchase();
            shop.OnFirstCoinButtonClicked();
            Assert.Equal(store._Coinlist[0], CurrencyManager.Instance.CurrentIngameCurrency);
            Assert.Equal(0, CurrencyManager.Instance.PremiumCurrency);
        }
    }
}
