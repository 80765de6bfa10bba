using System.Collections.Generic;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandIn;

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

        /// <summary>PopupManager holding these popup prefabs, and the SoundManager that plays the popup sound.</summary>
        protected static void Popups(params Popup[] prefabs)
        {
            SoundManager sound = Add<SoundManager>();
            Set(sound, "_No_UISound_AudioSource_Pool", 1);
            Set(sound, "_MasterMixer", new AudioMixer());
            Set(sound, "_AudioMixerContainer", new List<SoundManager.AudioMixerGroupContainer>
                { new SoundManager.AudioMixerGroupContainer(new AudioMixerGroup(), SoundManager.AudioMixerGroupType.UISound) });
            Set(sound, "_UISoundSoundContainerList", new List<SoundManager.SoundContainer_UISOUND>
                { new SoundManager.SoundContainer_UISOUND(SoundManager.UISOUND.POPUP, null) });
            Add<PopupManager>().mPopup = prefabs;
        }

        /// <summary>A popup prefab with a Text for each named text field.</summary>
        protected static T Popup<T>(string name, params string[] textFields) where T : Popup
        {
            GameObject prefab = Engine.CreatePrefab(name);
            T popup = prefab.AddComponent<T>();
            foreach (string field in textFields) Set(popup, field, prefab.AddComponent<Text>());
            return popup;
        }
    }
}
