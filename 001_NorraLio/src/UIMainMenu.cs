/*
 * Main menu screen whose buttons store their target state in StateController.CachedState and then
 * fire the exit trigger. The in-game button also sets NextSceneState to HUD before moving to
 * Loading.
 */
using NorraLio.GameStateMachine;
using UnityEngine;

/// <summary>
/// class defining Main Menu UI
/// </summary>
public class UIMainMenu : UIScreen
{
    private Animator mAnimator;

    private void Start()
    {
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();
    }

    #region OnClick_Settings_Handling_Credits_Handling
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
        // Set before the transition because UILoading reads NextSceneState on start; HUD is not
        // MissionDetail, so loading shows its plain "LOADING" layout.
        StateController.Instance.NextSceneState = UIScreenState.HUD;
        SetExitAnimation(UIScreenState.Loading);
    }
    #endregion

    #region State_Machine_Handling_C
    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    public override void SetExitAnimation(StateInfo state_)
    {
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    protected override StateInfo BackState()
    {
        return null;
    }
    #endregion
}
