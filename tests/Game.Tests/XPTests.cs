using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>XP and level-up: XPManager over the level table its scene holds.</summary>
    public class XPTests : Scene
    {
        [Fact]
        public void IncrementXPAcrossALevelThresholdRaisesTheLevel()
        {
            XPManager xp = Add<XPManager>();
            Set(xp, "_XPDataContainerList", new List<XPManager.XPDataContainer>
            {
                new XPManager.XPDataContainer { XpValue = 100, XpReward = 5 },
                new XPManager.XPDataContainer { XpValue = 200, XpReward = 10 },
                new XPManager.XPDataContainer { XpValue = 400, XpReward = 20 },
            });
            Add<CurrencyManager>();
            Add<ChapterDBManager>();
            SaveDBManager save = Add<SaveDBManager>();
            Assert.Equal(1, xp.GetLevelNo());

            Assert.False(xp.incrementXP(99));
            Assert.True(xp.incrementXP(1));

            Assert.Equal(2, xp.GetLevelNo());
            Assert.Equal(100, save.saveDBRef.gameXP);
        }
    }
}
