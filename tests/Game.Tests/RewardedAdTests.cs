using System.Reflection;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Rewarded video: PokktAdapter over the Pokkt stand-in.</summary>
    public class RewardedAdTests : Scene
    {
        [Fact]
        public void DiamondAdGrantsOneDiamondWhenItCompletes()
        {
            // A fresh run of the game: the adapter's static "listeners attached" flag starts unset.
            typeof(PokktAdapter).GetField("_listenerAttached", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Add<InternetReachabilityVerifier>();
            Add<CurrencyManager>();
            Add<XPManager>();
            Add<ChapterDBManager>();
            Add<SaveDBManager>();
            FromStart<SoundManager>();
            PokktAdapter pokkt = Add<PokktAdapter>();
            Engine.Advance(4f);
            Assert.Equal(0, CurrencyManager.Instance.PremiumCurrency);

            pokkt.ShowRewardDimondAd();
            Engine.Advance(2f);

            Assert.Equal(1, CurrencyManager.Instance.PremiumCurrency);
        }
    }
}
