/*
 * Main home screen whose Start raises OnMainHomeEnableEvent(true) so the HUD hides its back
 * button, and whose every exit through SetExitAnimation raises false, stores the target in
 * StateController.CachedState and fires the exit triggers. Buttons lead to deals, options, second
 * home, achievements, leaderboards and Facebook login, most of them only with internet; the social
 * buttons log in first when not authenticated. The device back key opens a quit popup instead of
 * changing state.
 */
using NorraLio;
using NorraLio.GameStateMachine;
using UnityEngine;
using Facebook.Unity;
using CyvoTro.GooglePlayGameServices;
using UnityEngine.UI;
using GooglePlayGames;
using NorraLio.Popup;

/// <summary>
/// class defining Start UI
/// </summary>
public class UIMainHome : UIScreen
{
    private Animator mAnimator;

    //fb button
    [SerializeField]
    private GameObject _FBLoginBtn;

    public delegate void OnMainHomeEnable(bool enable_);
    /// <summary>
    /// Static so the HUD can subscribe without a reference to this screen; it is null with no
    /// subscribers, which is why each call site checks it.
    /// </summary>
    public static OnMainHomeEnable OnMainHomeEnableEvent;

    [SerializeField]
    private Button playButtonRef;

    [SerializeField]
    private GameObject _FTUEClickObject;

    [SerializeField]
    private GameObject objectAchievement;
    [SerializeField]
    private Sprite spriteAchievementIconiOS;

    [SerializeField]
    private GameObject objectLeaderboard;
    [SerializeField]
    private Sprite spriteLeaderboardIconiOS ;

    private int leaderboardCLickCounter;//to control clicking the leaderboard show the ad after 5 clicks
    private void EnablePlayButton(bool enable_)
    {
        playButtonRef.interactable = enable_;
    }


    private void Start()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("MH SC Main Home", null);
        mAnimator = GetComponent<Animator>();
        if (OnMainHomeEnableEvent != null)
        {
            OnMainHomeEnableEvent(true);
        }
        SetEnterAnimation();
        if (ChapterDBManager.Instance.ISFTUE())
        {
            _FTUEClickObject.SetActive(true);
        }
        else
        {
            _FTUEClickObject.SetActive(false);
        }

        // The character download runs as a coroutine on this MonoBehaviour, so it stops if this
        // object is disabled or destroyed.
        if (!CharDBManager.Instance.isFirstChar())
        {
            StartCoroutine(CharDBManager.Instance.downloadCharacter(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole));
        }
        // The language id is copied from saved preferences each time this screen starts.
        ChapterDBManager.Instance.langId = SavedData.GetData(SavedData.INT_PREF.PREF_LANG_ID);
    }


    public void OnMainMenuClick()
    {
        this.SetExitAnimation(UIScreenState.MainHome);
    }


    //..enter animation (getter)
    public override void SetEnterAnimation()
    {
        // Two triggers are set: the configured enter animation type, then the shared enter
        // trigger.
        mAnimator.SetTrigger(_EnterAnimationType.ToString());
        mAnimator.SetTrigger(mTriggerEnter);
    }

    //exit animation (setter)
    public override void SetExitAnimation(StateInfo state_)
    {
        // The FTUE hint is hidden before leaving so it does not linger during the exit animation.
        if (ChapterDBManager.Instance.ISFTUE())
        {
            _FTUEClickObject.SetActive(false);
        }
        if (OnMainHomeEnableEvent != null)
        {
            OnMainHomeEnableEvent(false);
        }
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(_ExitAnimationType.ToString());
        mAnimator.SetTrigger(mTriggerExit);
    }


    public override void Update()
    {
        base.Update();
        // Facebook button visibility is polled every frame from MainMenu.ActivateFbBtn.
        _FBLoginBtn.SetActive(MainMenu.Instance.ActivateFbBtn);
    }


    public void OnDealsClicked()
    {
        if (IAPAdapter.Instance.CheckInternet())
            SetExitAnimation(UIScreenState.Deals);

    }

    public void OnOptionClicked()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("MH BT Settings", null);
        SetExitAnimation(UIScreenState.Option);
    }

    public void OnSecondHomeClicked()
    {
        SetExitAnimation(UIScreenState.SecondHome);
    }


    public void OnAchivementClicked()
    {
        if (IAPAdapter.Instance.CheckInternet())
        {
            if (!GameSocialAdapter.Instance.Authenicated)
            {
                GameSocialAdapter.Instance.Login(true, true);
            }
            else
            {
                GameSocialAdapter.Instance.ShowAchievementsUI();
            }
        }
    }


    #region Game center popup

    private void NoGamecenterPopup()
    {
        GenericPopup popContents_ = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet) as GenericPopup;
        popContents_.BodyText = "Game Center Unavailable";
        popContents_.TitleText = "Player Is Not Signed In";
    }

    public void ResultNoInternet(int _Options)
    {
        // Results 1 and -1 close the popup; any other result leaves it open.
        if (_Options == 1 || _Options == -1)
        {
            PopupManager.Instance.HidePopup();

        }


    }
    #endregion


    public void OnLeaderBoardClicked()
    {
        if (IAPAdapter.Instance.CheckInternet())
        {
            if (!GameSocialAdapter.Instance.Authenicated)
            {
                GameSocialAdapter.Instance.Login(true, true);
            }
            else
            {
                
                // Counting only authenticated clicks, clicks 1–4 open the leaderboard and the
                // fifth resets the counter and shows an ad when one is available and the ad-free
                // preference is not 1, otherwise the leaderboard. The counter lives on this
                // instance, so it restarts whenever the screen is recreated.
                leaderboardCLickCounter++;
                if (leaderboardCLickCounter >= 5)
                {
                    //empty the click counter
                    leaderboardCLickCounter = 0;

                    //check if ad free code is done
                    if (HeyZapAdapter.Instance.isADAvailable && SavedData.GetData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE) != 1)
                    {
                        HeyZapAdapter.Instance.ShowHeyZap();
                        //after 5 clicks watching ad
                    }
                    else
                    {
                        GameSocialAdapter.Instance.ShowLeaderboardsUI();
                    }
                }
                else
                {
                    Debug.Log("HeyZapAdapter.Instance.isADAvailable else" + HeyZapAdapter.Instance.isADAvailable);
                    GameSocialAdapter.Instance.ShowLeaderboardsUI();
                }
            }
        }
    }
    #region FbButton handling
    public void OnFbButtonClicked()
    {
        if (IAPAdapter.Instance.CheckInternet())
        {
            FacebookAdapter.Instance.FBLogin();
        }
    }
    #endregion

    #region Back button Handling
    //this is for smart device back action like android back action
    protected override StateInfo BackState()
    {
        // Returning null keeps the state machine where it is; the quit popup handles the back
        // press instead.
        ShowQuitPopup();
        return null;
    }

    private void ShowQuitPopup()
    {
        PopupManager.Instance.ShowPopup("PfPopupQuit", QuitPopUpAction);
    }

    public void QuitPopUpAction(int result_)
    {

        // 1 or -1 hides the popup; 2 logs APP_QUIT and the HUD's time-spent event, which needs a
        // UIHudMainMenu in the scene for Instance to find.
        if (result_ == 1 || result_ == -1)
        {
            PopupManager.Instance.HidePopup();

        }
        else if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("APP_QUIT", null);
            UIHudMainMenu.Instance.MenuTimeSpent();


        }
    }
    #endregion

}
