using TargetPractice;
using UnityEngine;

/// <summary>
/// Tells the parent TargetCutout when the animator leaves this state, meaning the kill animation
/// has finished.
/// </summary>
public class CutoutStateMachineBehaviour : StateMachineBehaviour
{
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Requires a TargetCutout on the animator's object or a parent.
        animator.GetComponentInParent<TargetCutout>().OnKillAnimationCompleted();
    }
}
