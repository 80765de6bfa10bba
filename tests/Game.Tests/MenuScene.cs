namespace Game.Tests
{
    /// <summary>Parts of the StartUp scene that the menu jobs need, filled as the scene would fill them.</summary>
    public abstract class MenuScene : Scene
    {
        /// <summary>The managers the menus reach for, with the first chapter's tutorial mission played.</summary>
        protected static void Managers()
        {
            Add<CurrencyManager>();
            Add<XPManager>();
            ChapterDBManager chapters = FromStart<ChapterDBManager>();
            chapters.loadSingleChapter();
            chapters.chaptersPlayed[0].missionsTypesPlayed[chapters.GetMissionIndex(0, ChapterDBManager.MissionType.AGENT)].maxMissionsPlayed = 2;
            Add<SaveDBManager>();
            Add<CommonAnalyticAdapter>();
            Add<TimerManager>();
        }
    }
}
