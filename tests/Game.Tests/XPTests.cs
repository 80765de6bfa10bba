/*
 * Checks XPManager's level-up against the StartUp level table. From level 1 and no XP, adding 99
 * returns false and keeps level 1. Adding 1 more reaches 100, returns true, moves to level 2 and
 * stores 100 in the save data.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>XP and level-up: XPManager over the level table the StartUp scene holds.</summary>
    public class XPTests : Scene
    {
        [Fact]
        public void IncrementXPAcrossALevelThresholdRaisesTheLevel()
        {
            XPManager xp = FromStart<XPManager>();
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
