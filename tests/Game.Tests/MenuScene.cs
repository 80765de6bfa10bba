using System.Collections.Generic;
using UnityEngine;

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
            ChapterDBManager chapters = Add<ChapterDBManager>();
            GameObject chapter = new GameObject("Chapter1");
            chapter.AddComponent<ChapterDBInfo>().MissionTypes = new List<ChapterDBStructure.MissionStructure>
                { new ChapterDBStructure.MissionStructure { missionName = ChapterDBManager.MissionType.AGENT } };
            chapters.allChaptersRef = new[] { chapter };
            chapters.chaptersPlayed = new List<ChapterDBManager.ChaptersUnlockedStructrue> { new ChapterDBManager.ChaptersUnlockedStructrue
                { missionsTypesPlayed = new List<ChapterDBManager.ChaptersUnlockedSubCategory> { new ChapterDBManager.ChaptersUnlockedSubCategory { maxMissionsPlayed = 2 } } } };
            Add<SaveDBManager>();
            Add<CommonAnalyticAdapter>();
            Add<TimerManager>();
        }
    }
}
