using UnityEngine;

namespace NorraLio.GameStateMachine
{
    //Since all scene transition will be managed with state machine
    public class SceneTransitionState : UIState
    {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);

            // Runs after the base enter logic so the next scene loads once the transition state
            // has begun.
            StateController.Instance.StartNextSceneLoad();
        }
    }
}
