/*
 * In-game HUD screen. It plays its entry trigger on Start, and the pause button caches Pause as
 * the target state before firing the Exit trigger. BackState returns null.
 */
using UnityEngine;

public class UIHUD : NorraLio.GameStateMachine.UIScreen 
{
	Animator mAnimator;
	
	void Start ()
	{
		mAnimator = GetComponent<Animator>();
		SetEnterAnimation();
	}
	
    
	public void OnPauseClick()
	{
		SetExitAnimation(UIScreenState.Pause);
	}
	
	public override void SetEnterAnimation()
	{
		mAnimator.SetTrigger(initState.ToString());
	}
	
	public override void SetExitAnimation(NorraLio.GameStateMachine.StateInfo state_)
	{
		NorraLio.GameStateMachine.StateController.Instance.CachedState = state_;
		mAnimator.SetTrigger(AnimationStates.Exit.ToString());
	}
	
	protected override NorraLio.GameStateMachine.StateInfo BackState()
	{
		return null;
	}
}
