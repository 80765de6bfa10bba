/*
 * Loading screen that shows a random tip with a bare percentage when the next scene state is
 * MissionDetail, and a "LOADING n" label for any other target. Each frame it writes
 * StateController's scene-load progress as a whole percentage into the active layout.
 */
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// class defining Loading UI
/// </summary>
public class UILoading : UIScreen
{
    private Animator mAnimator;
    [SerializeField]
    private GameObject _LoadingWithTargetTextObject;
    [SerializeField]
    private Text _TargetText; //displayed  
    [SerializeField]
    private Text _LoadingWithTargetCounterText;//displayed  
    [SerializeField]
    private GameObject _LoadingWithoutTargetTextObject;
    [SerializeField]
    private Text _LoadingWithoutTargetCounterText;//displayed  

    private bool mIsInGameLoading;


    //Serializefield
    [SerializeField]
    private string[] _TipsArray;

    #region Start_Handling_C

    private void Start()
    {
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();
        StartLoading();
    }
    #endregion

    #region Loading_Handling_C
    private void StartLoading()
    {
        if (StateController.Instance.NextSceneState == UIScreenState.MissionDetail)
        {
            mIsInGameLoading = true;
            _LoadingWithTargetTextObject.SetActive(true);
            _LoadingWithoutTargetTextObject.SetActive(false);
            // Random.Range with int arguments excludes the upper bound, so any index in the array
            // can be picked; an empty array makes index 0 out of range.
            _TargetText.text = _TipsArray[Random.Range(0, _TipsArray.Length)];
        }
        else
        {
            mIsInGameLoading = false;
            _LoadingWithTargetTextObject.SetActive(false);
            _LoadingWithoutTargetTextObject.SetActive(true);
        }
    }


    #endregion

    #region Update_Handling_C
    public override void Update()
    {
        base.Update();
        if (mIsInGameLoading)
        {
            // The "0" format rounds to a whole number: progress 0.456 displays as "46".
            _LoadingWithTargetCounterText.text = ((StateController.Instance.SceneLoadProgress) * 100).ToString("0");
        }
        else
        {
            _LoadingWithoutTargetCounterText.text = "LOADING " + ((StateController.Instance.SceneLoadProgress) * 100).ToString("0");
        }
    }

    #endregion

    #region State_Machine_Handling_C
    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    public override void SetExitAnimation(StateInfo state_)
    {
    }

    /// <summary>
    /// Back has no target state on this screen.
    /// </summary>
    protected override StateInfo BackState()
    {
        return null;
    }
    #endregion
}
