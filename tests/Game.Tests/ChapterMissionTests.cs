/*
 * Checks the chapter and mission rules on the game's singleton managers, booted from the StartUp
 * tables by BootDatabases before each use. The first test drives ChapterDBManager's counters past
 * their ends, then resets the engine and boots again to see the saved values come back. Two tests
 * build by hand the objects a screen would hold, a requirement panel and a chapter page with its
 * pager, setting their serialized private fields by name with Set. The last checks that a daily
 * mission marked played under one culture is still played under another.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using Condition = MissionSelectionRequired.MissionCondition;

namespace Game.Tests
{
    /// <summary>Chapters and missions: ChapterDBManager and MissionDBManager over the StartUp tables, SaveDBManager, MissionSelectionRequired.</summary>
    public class ChapterMissionTests : DatabaseScene
    {
        [Fact]
        public void FinishedMissionsUnlockTheNextMissionAndChapterAndTheSaveKeepsThem()
        {
            BootDatabases();
            ChapterDBManager chapters = ChapterDBManager.Instance;
            int agent = chapters.GetMissionIndex(0, ChapterDBManager.MissionType.AGENT);
            // The index of chapter 0's last agent mission: with 3 agent missions, last is 2.
            int last = chapters.getMaxMissionsPerMissionTypeInChapter(0, agent) - 1;
            int lastChapter = MissionDBManager.Instance.getNoOfChapters() - 1;
            // One more of each than there is to unlock: both stop at the last one.
            for (int i = 0; i <= last; i++) chapters.incrementMissions(0, agent);
            for (int i = 0; i <= lastChapter; i++) chapters.incrementChapters();
            // With last at 2 the loop increments three times, so reading 2 here shows the count
            // stops at the last mission instead of reaching 3.
            Assert.Equal(last, chapters.getMaxMissionPlayed(0, agent));
            Assert.Equal(lastChapter, chapters.chaptersUnlocked);

            // After the reset the managers are built anew, so these values can only come from what
            // the save kept.
            Engine.Reset("StartUp");
            BootDatabases();
            Assert.Equal(last, ChapterDBManager.Instance.getMaxMissionPlayed(0, agent));
            Assert.Equal(lastChapter, ChapterDBManager.Instance.chaptersUnlocked);
        }

        [Fact]
        public void AMissionAsksForItsRoleAndTheBossMissionsForStatsAFreshHeroLacks()
        {
            BootDatabases();
            ChapterDBManager chapters = ChapterDBManager.Instance;
            CharDBManager.Instance.currentRole = (int)CharDBManager.Roles.COP;
            // Two slots, one for each stat recommendation a boss mission can show.
            MissionSelectionRequired required = RequiredPanel(2);

            chapters.currentMissionIndex = chapters.GetMissionIndex(0, ChapterDBManager.MissionType.COP);
            required.UpdateRequiredSlot();
            Assert.Equal(Condition.NORMAL, required.CurrentRoleRequiredResult);
            chapters.currentMissionIndex = chapters.GetMissionIndex(0, ChapterDBManager.MissionType.AGENT);
            required.UpdateRequiredSlot();
            // The hero is a cop, so an agent mission's role check blocks.
            Assert.Equal(Condition.HARD, required.CurrentRoleRequiredResult);

            // Any role plays a boss mission; the first one's recommendation is soft, the second one's blocks.
            chapters.currentMissionIndex = chapters.GetMissionIndex(0, ChapterDBManager.MissionType.BOSS);
            required.UpdateRequiredSlot();
            Assert.Equal(Condition.NORMAL, required.CurrentRoleRequiredResult);
            Assert.Equal(Condition.SOFT, required.CurrentRequiredResult);
            // The second boss mission of the chapter, whose stat recommendation a fresh hero falls
            // short of.
            chapters.currentMission = 1;
            required.UpdateRequiredSlot();
            Assert.Equal(Condition.HARD, required.CurrentRequiredResult);
        }

        [Fact]
        public void EachChapterPageFromThePrefabKeepsItsOwnMissionButtons()
        {
            BootDatabases();
            // Unlocks a second chapter, so both pages made below are expected ACTIVE.
            ChapterDBManager.Instance.incrementChapters();
            FromStart<SoundManager>();
            Engine.Frame();
            // The chapter page prefab: its active and lock screens and a button per mission type.
            GameObject page = Engine.CreatePrefab("ChapterScreen");
            page.AddComponent<RectTransform>();
            foreach (string screen in new[] { "Active", "Lock", "Buttons" }) new GameObject(screen).transform.SetParent(page.transform);
            for (int i = 0; i < 5; i++) new GameObject("Button", typeof(Image), typeof(Button)).transform.SetParent(page.transform.Find("Buttons"));
            MissionChapter chapter = page.AddComponent<MissionChapter>();
            Set(chapter, "_ButtonParent", page.transform.Find("Buttons").gameObject);
            Set(chapter, "_DownloadObject", new GameObject("Download"));
            // One icon container for each mission type, each naming its type.
            Set(chapter, "mMissionTypeIconImageContainer", System.Enum.GetValues<ChapterDBManager.MissionType>().Select(t => new MissionChapter.MissionTypeIconImageContainer { MissionTypeCom = t }).ToList());
            // The mission selection screen's pager, which makes a page per chapter from the prefab.
            SnapScrollrect pager = new GameObject("Pager", typeof(ScrollRect)).AddComponent<SnapScrollrect>();
            new GameObject("Pages", typeof(RectTransform)).transform.SetParent(pager.transform);
            Set(pager, "_ChapterScreenPrefab", page);
            Set(pager, "_ScrollParent", pager.transform.Find("Pages").gameObject);
            GameObject screenObject = new GameObject("UIMissionSelection");
            // Kept inactive so the selection screen is not started; the test only reads the
            // chapter list the pager fills.
            screenObject.SetActive(false);
            UIMissionSelection selection = screenObject.AddComponent<UIMissionSelection>();
            Set(pager, "_UIMissionSlectionRef", selection);

            pager.LoadChapters(2);
            // Two chapters asked for, two pages made, each registered on the selection screen.
            Assert.Equal(2, selection.mMissionChapterRefList.Count);
            Assert.All(selection.mMissionChapterRefList, c => Assert.Equal(MissionChapter.ChapterStatus.ACTIVE, c.CurrChapterStatus));
        }

        [Fact]
        public void APlayedDailyMissionStaysPlayedForTheDayAfterTheDeviceRegionChanges()
        {
            Add<TimerManager>();
            GameObject screenObject = new GameObject("UIMissionSelection");
            screenObject.SetActive(false);
            UIMissionSelection selection = screenObject.AddComponent<UIMissionSelection>();
            Assert.True(selection.IsDailyMissionAvailable());
            // Kept so the finally block can restore it and later tests don't run under a changed
            // culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                typeof(UIMissionSelection).GetMethod("SetDailyMissionTimer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selection, null);
                // The th-TH culture's default calendar is the Thai Buddhist one, whose year
                // numbers differ from en-US's Gregorian ones, so the day the timer kept must still
                // be recognised when the calendar changes.
                CultureInfo.CurrentCulture = new CultureInfo("th-TH");
                Assert.False(selection.IsDailyMissionAvailable());
            }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        /// <summary>The requirement panel as the mission selection screen holds it: one slot per recommendation.</summary>
        static MissionSelectionRequired RequiredPanel(int slots)
        {
            GameObject panel = new GameObject("MissionSelectionRequired");
            // Built inactive and switched on only at the end, once every field the component needs
            // is set.
            panel.SetActive(false);
            for (int i = 0; i < slots; i++)
            {
                Transform slot = new GameObject("Slot").transform;
                slot.SetParent(panel.transform);
                // Each slot gets a stat icon with a status icon inside it, and a background
                // holding the amount text.
                Child<Image>(Child<Image>(slot, "Stat_Icon").transform, "Stat_Status_Icon");
                Child<Text>(Child<Image>(slot, "Text_Amount_Bg").transform, "Text_Amount");
            }
            MissionSelectionRequired required = panel.AddComponent<MissionSelectionRequired>();
            Set(required, "_RoleRequiredParent", new GameObject("Role"));
            foreach (string image in new[] { "_RoleIconImage", "_RoleTickArrowImage", "_RoleRedWarningImage" }) Set(required, image, new GameObject(image).AddComponent<Image>());
            List<MissionSelectionRequired.StasIconImageContainer> stats = new List<MissionSelectionRequired.StasIconImageContainer>();
            // A container for every Stats value, so any stat a mission asks for has an entry.
            foreach (CharDBManager.Stats s in System.Enum.GetValues(typeof(CharDBManager.Stats))) stats.Add(new MissionSelectionRequired.StasIconImageContainer { StatsType = s });
            Set(required, "_StasIconImageContainerList", stats);
            // A container for every role, each naming its own.
            Set(required, "_RoleIconImageContainerList", System.Enum.GetValues<CharDBManager.Roles>().Select(r => new MissionSelectionRequired.RoleIconImageContainer { RoleType = r }).ToList());
            panel.SetActive(true);
            return required;
        }

        /// <summary>
        /// Makes a named child of parent, adds a T to it and returns that component.
        /// </summary>
        static T Child<T>(Transform parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }
    }
}
