/*
 * Settings screen whose only navigation leads back to the main home: Start fires the initial-state
 * trigger, and SetExitAnimation caches the target state before firing the exit trigger.
 */
using DG.Tweening;
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : UIScreen
{
    private Animator mAnimator;
    void Start()
    {
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();
    }

    public void OnMainMenuClick()
    {
        SetExitAnimation(UIScreenState.MainHome);
    }

    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    public override void SetExitAnimation(StateInfo state_)
    {
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    protected override NorraLio.GameStateMachine.StateInfo BackState()
    {
        return UIScreenState.MainHome;
    }
}
