using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The debug panel: DebugUtilityManager's tabs and the state page's readings.</summary>
    public class DebugPanelTests : Scene
    {
        static GameObject Tab(string name) { return new GameObject(name, typeof(Button)); }

        [Fact]
        public void TabsShowOnePageAtATime()
        {
            DebugUtilityManager manager = Add<DebugUtilityManager>();
            GameObject states = new GameObject("States page"), logger = new GameObject("Logger page");
            Set(manager, "_StatesContentGO", states);
            Set(manager, "_LoggerContentGO", logger);
            Set(manager, "_CurrSelectedTabButton", Tab("None").GetComponent<Button>());
            states.SetActive(false);
            logger.SetActive(false);

            GameObject statesTab = Tab(DebugUtilityManager.DebugState.STATES), loggerTab = Tab(DebugUtilityManager.DebugState.LOGGER);
            manager.cbChangeState(statesTab);
            Assert.True(states.activeSelf);
            Assert.False(statesTab.GetComponent<Button>().interactable);

            manager.cbChangeState(loggerTab);
            Assert.False(states.activeSelf);
            Assert.True(logger.activeSelf);
            Assert.True(statesTab.GetComponent<Button>().interactable);

            manager.cbChangeState(Tab(DebugUtilityManager.DebugState.NONE));
            Assert.False(logger.activeSelf);
        }

        [Fact]
        public void StatePageShowsMemoryAndRefreshesTheFrameRate()
        {
            GameObject page = new GameObject("States page");
            page.SetActive(false);
            StateContentManager content = page.AddComponent<StateContentManager>();
            Text fps = null, ram = null;
            string[] fields = { "_FpsText", "_SystemMemoryText", "_GraphicsMemoryText", "_HeapText", "_UsedHeapText", "_TotalAlocatedMemorySizeText", "_TotalReservedMemorySizeText", "_TotalUnUsedReservedMemorySizeText" };
            foreach (string field in fields)
            {
                Text text = new GameObject(field).AddComponent<Text>();
                Set(content, field, text);
                if (field == "_FpsText") fps = text;
                if (field == "_SystemMemoryText") ram = text;
            }
            page.SetActive(true);
            Engine.Advance(0.5f);

            Assert.Equal("FPS : " + Mathf.FloorToInt(1 / Engine.FrameTime), fps.text);
            Assert.Equal("RAM Memory : " + SystemInfo.systemMemorySize, ram.text);

            page.SetActive(false);
            fps.text = "";
            Engine.Advance(0.5f);
            Assert.Equal("", fps.text);
        }
    }
}
