/*
 * Boots the objects made by Program.BuildStartUpScene and gives them a second to start. It then
 * moves to the Menu scene. The test checks that the listed managers still exist afterwards, and
 * that the controller holds MainHome and still has its event system. It ties together the StartUp
 * wiring, a preference written during boot and the set of objects kept across a scene change.
 */
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start: the StartUp objects boot together and the persistent ones survive a scene change.</summary>
    public class StartTests : Scene
    {
        [Fact]
        public void StartUpObjectsBootAndPersist()
        {
            Engine.LoadObjects(Program.BuildStartUpScene);
            Engine.Advance(1f);

            Assert.NotNull(StateController.Instance);
            Assert.Equal(2, SavedData.GetData(SavedData.INT_PREF.PREF_POWER_PRECISION));
            Assert.NotNull(TimerManager.Instance);

            StateController.Instance.SetState(UIScreenState.MainHome);
            Engine.Advance(1f);
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            // FindObjectOfType returns null for any type whose instance was destroyed with
            // StartUp, so each listed type must still have a live instance.
            foreach (System.Type kept in new[] { typeof(ChapterDBManager), typeof(CharDBManager), typeof(CurrencyManager), typeof(SaveDBManager),
                typeof(SoundManager), typeof(NorraLio.Popup.PopupManager), typeof(InternetReachabilityVerifier), typeof(VideoAdapter) })
                Assert.NotNull(Object.FindObjectOfType(kept));
            // Uses the implicit bool test of UnityEngine.Object, so a destroyed event system fails
            // as well as a missing one.
            Assert.True(StateController.Instance.CurrentEventSystem);
            Assert.Same(UIScreenState.MainHome, StateController.Instance.CurrentState);
        }
    }
}
