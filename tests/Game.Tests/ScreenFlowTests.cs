/*
 * Checks that StateController handles a screen change in two ways. A state that belongs to another
 * scene is applied only after that scene has loaded. A state in the current scene switches the
 * animator trigger in the same call. The test steps frames through Engine until the load finishes,
 * then checks the active scene, which objects survived, and the controller's state and triggers.
 */
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The screen state machine: StateController over the animator and the scene loads.</summary>
    public class ScreenFlowTests : Scene
    {
        [Fact]
        public void SetStateLoadsAnotherSceneSetFirstAndSwitchesWithinOne()
        {
            StateController controller = Add<StateController>();
            Animator animator = controller.GetComponent<Animator>();
            GameObject startUpObject = new GameObject("left in StartUp");
            Engine.Frame();

            controller.SetState(UIScreenState.MainHome);
            Engine.Frame();
            // One frame after the request, the state is still null and no trigger is set, so the
            // state is waiting on the scene load.
            Assert.Null(controller.CurrentState);
            Assert.False(animator.IsTriggerSet("MainHome"));
            // Allows up to ten more frames for the load and stops as soon as a state appears, so a
            // slow load fails the asserts below instead of hanging.
            for (int i = 0; i < 10 && controller.CurrentState == null; i++) Engine.Frame();

            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            // The object made in the first scene is gone after the load, while the controller has
            // survived it.
            Assert.True(startUpObject == null);
            Assert.True(controller != null);
            Assert.Same(UIScreenState.MainHome, controller.CurrentState);
            Assert.True(animator.IsTriggerSet("MainHome"));

            // Inside Menu no frame is needed: the current state, the previous state and the
            // trigger all change in this one call.
            controller.SetState(UIScreenState.Upgrade);
            Assert.Same(UIScreenState.Upgrade, controller.CurrentState);
            Assert.Same(UIScreenState.MainHome, controller.PreviousState);
            Assert.True(animator.IsTriggerSet("Upgrade"));
        }
    }
}
