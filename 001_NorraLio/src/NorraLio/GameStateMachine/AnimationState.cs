/*
 * Animator state behaviour that turns entering and leaving an animator state into static
 * callbacks. Every state raises OnAnimationEnter and OnAnimationExit; a state marked Enter also
 * raises the enter-animation start and end callbacks, and one marked Exit the exit-animation ones.
 * Because the delegates are static, subscribers hear every state that uses this behaviour, in any
 * animator.
 */
using UnityEngine;

namespace NorraLio.GameStateMachine
{
    public class AnimationState : StateMachineBehaviour
    {
        public enum AnimationStateType
        {
            Enter = 0,
            Exit
        }

        public delegate void StateAction();

        public static StateAction OnAnimationEnter;
        public static StateAction OnAnimationExit;

        public static StateAction OnEnterAnimationStart;
        public static StateAction OnEnterAnimationEnd;

        public static StateAction OnExitAnimationStart;
        public static StateAction OnExitAnimationEnd;

        /// <summary>
        /// Chosen per animator state in the inspector; the default value 0 means Enter.
        /// </summary>
        [SerializeField]
        private AnimationStateType _AnimationStateType;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OnAnimationEnter != null)
            {
                OnAnimationEnter();
            }

            if (_AnimationStateType == AnimationStateType.Enter)
            {
                if (OnEnterAnimationStart != null)
                {
                    OnEnterAnimationStart();
                }
            } 
            else if (_AnimationStateType == AnimationStateType.Exit)
            {
                if (OnExitAnimationStart != null)
                {
                    OnExitAnimationStart();
                }
            }
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (OnAnimationExit != null)
            {
                OnAnimationExit();
            }

            if (_AnimationStateType == AnimationStateType.Enter)
            {
                if (OnEnterAnimationEnd != null)
                {
                    OnEnterAnimationEnd();
                }
            }
            else if (_AnimationStateType == AnimationStateType.Exit)
            {
                // When an exit animation ends, StateController applies its cached state before
                // OnExitAnimationEnd subscribers run.
                StateController.Instance.SetCachedState();
                if (OnExitAnimationEnd != null)
                {
                    OnExitAnimationEnd();
                }
            }
        }
    }
}
