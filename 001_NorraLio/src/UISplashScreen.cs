/*
 * Splash screen that sets the main home as the cached next state while starting its animation, so
 * the exit leads there unless SetExitAnimation caches another state.
 */
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;

public class UISplashScreen : UIScreen
{
    private Animator mAnimator;
    void Start()
    {
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();
    }

    public override void SetEnterAnimation()
    {
        StateController.Instance.CachedState = UIScreenState.MainHome;
        mAnimator.SetTrigger(initState.ToString());
    }

    public override void SetExitAnimation(StateInfo state_)
    {
        StateController.Instance.CachedState = state_;

        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }
    /// <summary>
    /// Returns null: the splash screen has no back target.
    /// </summary>
    protected override NorraLio.GameStateMachine.StateInfo BackState()
    {
        return null;
    }
}
