/*
 * Drives the debug window that FromStart builds, tapping its buttons by name and then running a
 * frame so the handlers take effect. One test taps each tab in turn and checks that only its page
 * is active, then that NONE hides every page. Another lets half a second pass and reads the FPS
 * and memory lines from the states page. The last sets a pref and creates the bundle cache folder,
 * then checks that the game-data page's buttons remove both.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The debug panel: DebugUtilityManager's window as the start holds it, its tabs and pages.</summary>
    public class DebugPanelTests : Scene
    {
        /// <summary>Taps the window's button of that name as a user would.</summary>
        static void Tap(DebugUtilityManager window, string button)
        {
            // Searches inactive children too, since hidden pages hold buttons; Single throws if
            // there is no button with that name or more than one.
            window.GetComponentsInChildren<Button>(true).Single(b => b.name == button).onClick.Invoke();
            Engine.Frame();
        }

        /// <summary>
        /// A page is the object carrying its content manager, and there must be exactly one.
        /// </summary>
        static GameObject Page<T>(DebugUtilityManager window) where T : Component { return window.GetComponentsInChildren<T>(true).Single().gameObject; }

        [Fact]
        public void EachTabShowsItsOwnPage()
        {
            DebugUtilityManager window = FromStart<DebugUtilityManager>();
            // Pages and tabs are listed in the same order, so index i pairs a tab with its page.
            GameObject[] pages = { Page<StateContentManager>(window), Page<LogContentManager>(window), Page<TerminalContentManager>(window), Page<GameDataContentManager>(window) };
            string[] tabs = { DebugUtilityManager.DebugState.STATES, DebugUtilityManager.DebugState.LOGGER, DebugUtilityManager.DebugState.TERMINAL, DebugUtilityManager.DebugState.GAME_DATA };
            for (int i = 0; i < tabs.Length; i++)
            {
                Tap(window, tabs[i]);
                // The expected pattern has true only at i; for i = 1 it is false, true, false,
                // false.
                Assert.Equal(pages.Select((p, n) => n == i), pages.Select(p => p.activeSelf));
            }
            Tap(window, DebugUtilityManager.DebugState.NONE);
            Assert.DoesNotContain(pages, p => p.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void StatesPageReadsTheFrameRateAndMemory()
        {
            DebugUtilityManager window = FromStart<DebugUtilityManager>();
            Tap(window, DebugUtilityManager.DebugState.STATES);
            // Half a second of frames gives the page a frame rate to show; a frame time of 0.02 s
            // reads as "FPS : 50".
            Engine.Advance(0.5f);

            string[] read = Page<StateContentManager>(window).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
            Assert.Contains("FPS : " + Mathf.FloorToInt(1 / Engine.FrameTime), read);
            Assert.Contains("RAM Memory : " + SystemInfo.systemMemorySize, read);
        }

        [Fact]
        public void GameDataPageDeletesPrefsAndCache()
        {
            DebugUtilityManager window = FromStart<DebugUtilityManager>();
            // A key whose removal proves the prefs were cleared.
            PlayerPrefs.SetInt("Key", 1);
            // The bundle cache the engine keeps under persistentDataPath.
            string cache = Path.Combine(DataPath, "BundleCache");
            Directory.CreateDirectory(cache);
            Tap(window, DebugUtilityManager.DebugState.GAME_DATA);

            Tap(window, "DeletePrefs");
            Tap(window, "DeleteCache");
            Assert.False(PlayerPrefs.HasKey("Key"));
            Assert.False(Directory.Exists(cache));
        }
    }
}
