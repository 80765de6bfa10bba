/*
 * Demo menu screen. Each button records its target state through SetExitAnimation and fires the
 * Exit trigger; the in-game button instead queues HUD as the next scene state and exits to
 * Loading. Back navigation returns null.
 */
using UnityEngine;
using NorraLio.GameStateMachine;

public class UIDemoHUD : NorraLio.GameStateMachine.UIScreen 
{
	Animator mAnimator;
	
	void Start ()
	{
		// Fetched before SetEnterAnimation, which triggers on it.
		mAnimator = GetComponent<Animator>();
		SetEnterAnimation();
	}
	
	public void OnSettingsClick()
	{
		SetExitAnimation(UIScreenState.Settings);
	}

	public void OnCreditsClick()
	{
		SetExitAnimation(UIScreenState.Credits);
	}

	public void OnInGameClick()
	{
		StateController.Instance.NextSceneState = UIScreenState.HUD;
		SetExitAnimation(UIScreenState.Loading);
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
