/*
 * Runs the mission-victory screen: Start awards the mission's coins plus a headshot bonus, starts
 * the score count-up, grants XP (which may raise level-up and chapter-unlock popups), advances
 * mission progress, updates achievement counters and decides whether a feedback, rating or
 * interstitial ad popup appears. Update then plays the score count-up as a small state machine
 * driven by mShowScoreFlag, while the reward panel offers a rewarded video or a Facebook share
 * worth a quarter of the coins earned. The order of calls in Start matters because later steps
 * read flags and progress values set or compared by earlier ones. Ad and share completion arrive
 * as events subscribed in OnEnable and removed in OnDisable; they dim the reward panel so the
 * bonus can be claimed once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;
using CyvoTro.GooglePlayGameServices;

public class UIMissionWin : UIScreen
{

    #region Public Variables

    /// <summary>
    /// Lazily looks up the scene's MissionManager on first read and caches it; if the search finds
    /// nothing the field stays null and the next read searches again. The setter lets a caller
    /// supply the reference directly.
    /// </summary>
    public MissionManager MissionManagerRef
    {
        get
        {
            if (mMissionManagerRef == null)
            {
                mMissionManagerRef = FindObjectOfType<MissionManager>();
            }
            return mMissionManagerRef;
        }
        set { mMissionManagerRef = value; }
    }
    #endregion Public Variables

    #region Private Variables
    /// <summary>
    /// Fetched in Start and needed by both SetEnterAnimation and SetExitAnimation, so those must
    /// not run before Start.
    /// </summary>
    private Animator mAnimator;
    [SerializeField]
    private Text _CongratsText;
    [SerializeField]
    private Text _RewardText;
    [SerializeField]
    private Text _HeadShotText;
    [SerializeField]
    private Text _TotalText;

    [SerializeField]
    private GameObject _ImageShareFB;
    [SerializeField]
    private GameObject _ImageShareVideo;
    [SerializeField]
    private Text _FBText;
    [SerializeField]
    private Text _VideoText;

    /// <summary>
    /// Base coin reward of the mission, read from ChapterDBManager in UpdateScore.
    /// </summary>
    private int mMainScore;
    /// <summary>
    /// Headshot bonus: number of headshots times 10% of the base reward, rounded up.
    /// </summary>
    private int mHeadShotScore;
    /// <summary>
    /// Set by LevelUpPopupShow when XP causes a level up; together with mIsBoss it suppresses the
    /// feedback, rating and ad popups in HandleFeedbackAnalyticCondition so they don't stack on the
    /// level-up popup.
    /// </summary>
    private bool mIsLevelUP=false;
    /// <summary>
    /// Set when this win unlocks a new chapter, which also shows its own popup.
    /// </summary>
    private bool mIsBoss=false;
    /// <summary>
    /// Premium-currency reward for the level up, stored so ResultLevelupPopup can grant it when the
    /// player collects.
    /// </summary>
    private int mDimond;
    private int mEnergy;

    /// <summary>
    /// Cached mission number from ChapterDBManager, reused by analytics and the Next button check.
    /// </summary>
    int missionNo;

    string sMissionType;
    string currentSubRole;

    /// <summary>
    /// Hidden during FTUE and dimmed after a rewarded ad or share completes.
    /// </summary>
    [SerializeField] private CanvasGroup RewardPanel;

    /// <summary>
    /// Kept so ResultQuestionPopup can read which question was shown.
    /// </summary>
    private QuestionPopup popupQuestion;

    private float Timespent;

    private static int Count=0;

    private MissionManager mMissionManagerRef;
    /// <summary>
    /// Cleared in Start for mission 26 so the first Next press plays a video instead of leaving;
    /// VideoPlay sets it back so a second press proceeds.
    /// </summary>
    private bool isNext=true;
    #endregion Private Variables
    /// <summary>
    /// Start's order matters: UpdateScore must set the coin values before ShowWinPanel enables the
    /// count-up, ShowWinPanel (through LevelUpPopupShow) must set mIsLevelUP and mIsBoss before
    /// HandleFeedbackAnalyticCondition reads them, and IncrementLevel runs after ShowWinPanel,
    /// whose replay check compares the same mission values before incrementMissions is called.
    /// </summary>
    void Start()
    {
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();

        // Silences gameplay audio before the win screen's own coin and voice sounds play.
        SoundManager.Instance.StopAllAudio();
        // Default layout shows the video-reward button; HandleVideoAdShare swaps to the Facebook
        // share button when no rewarded ad is available.
        _ImageShareVideo.SetActive(true);
        _ImageShareFB.SetActive(false);
        HandleVideoAdShare();                  //CHECK THE VIDEO AVAILIBILITY FOR ARTICLE 3
        #region FTUE
        // During the first-time user experience no extra reward is offered, so the whole reward
        // panel is hidden.
        if(ChapterDBManager.Instance.ISFTUE())
        {
            RewardPanel.gameObject.SetActive(false);

        }
        #endregion

        #region Analytic
        missionNo=ChapterDBManager.Instance.currentMission;
        sMissionType=ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter,ChapterDBManager.Instance.currentMissionIndex);
        currentSubRole = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        if(missionNo==26)
        {
            isNext=false;
        }
        #endregion


        UpdateScore();
        ShowWinPanel();
        SuccessAchievement();
        IncrementLevel();                      // incrementing Levels in the mission
        HandleFeedbackAnalyticCondition();    //CHECK THE COUNT FOR FEEFBACK POPUP FOR ARTICLE 2
        #region Analytic  
        // Logs the success event; Duration is the play time cast to int, which truncates, e.g.
        // 93.8 seconds becomes 93, and Currency_Value is the base plus headshot coins awarded by
        // UpdateScore.
        CommonAnalyticAdapter.Instance.LogEventWithParams("GS SC Game Success", new Dictionary<string, object>
        {
            {"MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter)},
            {"Mission_No",missionNo},
            {"Character_Level",currentSubRole},
            {"Duration",(int)MissionManagerRef.durationOfMissionPlay},
            {"XP",XPManager.Instance.CurrentXP},
            {"Level",XPManager.Instance.GetLevelNo() },
            {"Currency_Id","Coins"},
            {"Currency_Value",mMainScore+mHeadShotScore},
            {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency},

        });    //Mission success event
        #endregion
        // Each FTUE step event fires only for its mission and role pair; e.g. mission 2 with role
        // 0 logs step 7 and none of the others.
        if(ChapterDBManager.Instance.ISFTUE())
        {
            if(ChapterDBManager.Instance.currentMission==0 && CharDBManager.Instance.currentRole==0)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>
                {
                    {"Step",6},
                });    //FTUE STEP 6 event
            }
            if(ChapterDBManager.Instance.currentMission==2 && CharDBManager.Instance.currentRole==0)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <5>", new Dictionary<string, object>
                {
                    {"Step",7},
                });    //FTUE STEP 7 event
            }
            if(ChapterDBManager.Instance.currentMission==0 && CharDBManager.Instance.currentRole==1)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <7>", new Dictionary<string, object>
                {
                    {"Step",3},
                });    //FTUE STEP 3 event
            }
        }
    }

    /// <summary>
    /// Subscriptions are paired with OnDisable so a disabled or destroyed screen stops receiving ad
    /// and share callbacks that touch RewardPanel.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        PokktAdapter.OnAdCompletedEvent += cbOnAdCompleted;
        Facebook.Unity.MenuBase.OnShareCompletedEvent += cbOnShareCompleted;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        PokktAdapter.OnAdCompletedEvent -= cbOnAdCompleted;
        Facebook.Unity.MenuBase.OnShareCompletedEvent -= cbOnShareCompleted;
    }

    /// <summary>
    /// Advances saved progress only when the mission just won is the furthest one played in this
    /// mission type; replays of earlier missions leave progress unchanged.
    /// </summary>
    private void IncrementLevel()
    {
        if (ChapterDBManager.Instance.currentMission ==
            ChapterDBManager.Instance.getMaxMissionPlayed(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex))
        {
            ChapterDBManager.Instance.incrementMissions(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
        }

    }

    /// <summary>
    /// Skipped during FTUE, when the reward panel is hidden anyway; otherwise, with no rewarded ad
    /// ready, the video button is replaced by the share button and its text counts up to a quarter
    /// of the total coins.
    /// </summary>
    private void HandleVideoAdShare()
    {
        if(ChapterDBManager.Instance.ISFTUE())
        {
            return;
        }
        if(!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
        {
            _ImageShareFB.SetActive(true);
            _ImageShareVideo.SetActive(false);
            // Integer division by 4, e.g. a total of 164 coins gives 41.
            int mainScore = (mMainScore + mHeadShotScore)/4;
            if (_FBText.gameObject.activeInHierarchy)
            {
                _FBText.GetComponent<AnimateScore>().StartCount(0, mainScore, AnimateScore.AnimateType.Incremental, 1.0f);
            }
        }

    }

    public void UpdateScore(int state)
    {
    }


    private int mScoreState=0;
    private int finalscore=0;
    private float counter=0;
    private float time_=0.75f;
    private bool mShowScoreFlag=false;

    /// <summary>
    /// Drives the score count-up once mShowScoreFlag is set: even states start a counter animation
    /// with a coin sound, odd states wait 0.75 seconds, so base, headshot and total figures appear
    /// one after another about 0.75 seconds apart. Waits use unscaled time so the sequence still
    /// advances if the game's time scale is zero.
    /// </summary>
    public override void Update()
    {
        base.Update();

        // Accumulates scaled time since the screen started.
        Timespent=Timespent+Time.deltaTime;

        if (mShowScoreFlag)
        {
            switch (mScoreState)
            {
                // Totals are fixed here from the values UpdateScore already set; timers are reset
                // so the waits start from zero.
                case 0:
                {
                    finalscore = mMainScore + mHeadShotScore;
                    counter = 0;
                    time_ = 0.75f;
                    SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
                    _RewardText.GetComponent<AnimateScore>().StartCount(0, mMainScore, AnimateScore.AnimateType.Incremental, 1.0f);
                    //Update State
                    mScoreState++;

                    break;
                }
                case 1:
                {
                    if (counter < time_)
                    {
                        counter += Time.unscaledDeltaTime;
                    }
                    else
                    {
                        counter = 0;
                        mScoreState++;
                    }

                    break;
                }
                case 2:
                {
                    SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
                    _HeadShotText.GetComponent<AnimateScore>().StartCount(0, mHeadShotScore, AnimateScore.AnimateType.Incremental, 1.0f);
                    mScoreState++;
                    break;
                }
                case 3:
                {
                    if (counter < time_)
                    {
                        counter += Time.unscaledDeltaTime;
                    }
                    else
                    {
                        counter = 0;
                        mScoreState++;
                    }
                    break;
                }
                case 4:
                {
                    SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
                    _TotalText.GetComponent<AnimateScore>().StartCount(0, finalscore,
                        AnimateScore.AnimateType.Incremental, 1.0f);
                    mScoreState++;
                    break;
                }
                case 5:
                {
                    // After the last wait the share and video texts count to a quarter of the
                    // total, e.g. 164 total gives 41. Clearing the flag stops the machine;
                    // mScoreState is left at 6 and never reset, so the count-up plays once per
                    // screen.
                    if (counter < time_)
                    {
                        counter += Time.unscaledDeltaTime;
                    }
                    else
                    {
                        int mainScore = (mMainScore + mHeadShotScore) / 4;
                        if (_FBText.gameObject.activeInHierarchy)
                        {
                            _FBText.GetComponent<AnimateScore>().StartCount(0, mainScore, AnimateScore.AnimateType.Incremental, 1.0f);
                        }
                        if (_VideoText.gameObject.activeInHierarchy)
                        {
                            _VideoText.GetComponent<AnimateScore>().StartCount(0, mainScore, AnimateScore.AnimateType.Incremental, 1.0f);
                        }
                        mScoreState++;
                        mShowScoreFlag = false;
                    }
                    break;
                }
            }
        }
    }

    #region Unity Callback

    /// <summary>
    /// For mission 26 the first press only starts the video and returns; because VideoPlay sets
    /// isNext back to true, the next press falls through to the normal exit.
    /// </summary>
    public void OnNextButtonClicked()
    {
        if(missionNo==26 && !isNext)
        {
            StartCoroutine(VideoPlay());
            return;
        }

        // Returns the hero object to its original parent before the screen exits, then exits
        // toward the loading state.
        GameHeroManager.Instance.GetBackToOriginalParent(false);
        SetExitAnimation(UIScreenState.Loading);
    }

    /// <summary>
    /// Plays the video and resets isNext first; the yields come after the play call, so they only
    /// delay the end of the coroutine.
    /// </summary>
    IEnumerator VideoPlay()
    {
        isNext=true;
        VideoAdapter.Instance.PlayVideo(FullScreenMovieControlMode.Hidden,"V2Intro.mp4");
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(1.5f);
    }
    #endregion Unity Callback

    #region Private Methods

    /// <summary>
    /// Coins earned are credited to the player's currency immediately, before any of the count-up
    /// is shown. Example: base 125 coins, 10% rounded up is 13, three headshots give 39, so 164
    /// coins are added.
    /// </summary>
    private void UpdateScore()
    {
        mMainScore = ChapterDBManager.Instance.getMissionCoin(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);

        mHeadShotScore = MissionManagerRef.NumberOfHeadShots*GetPercentageScore(mMainScore,10);

        CurrencyManager.Instance.incrementInGameCurrency(mMainScore + mHeadShotScore);
    }

    /// <summary>
    /// Returns percentage_ percent of mainScore_, always rounded up, so any positive base gives at
    /// least 1; e.g. 10% of 125 is 12.5 which becomes 13, and 10% of 55 is 5.5 which becomes 6.
    /// </summary>
    private int GetPercentageScore(int mainScore_, int percentage_)
    {
        float percentageMultiplier = (percentage_ / 100f);

        float result = percentageMultiplier * mainScore_;

        return Mathf.CeilToInt(result);
    }

    /// <summary>
    /// Resets the chapter's consecutive-loss counter on a win, sets the congratulation text, starts
    /// the Update count-up, then handles XP and possible unlock popups.
    /// </summary>
    private void ShowWinPanel()
    {
        ChapterDBManager.Instance.ChapterLoseCount = 0;
        _CongratsText.text = ChapterDBManager.Instance.getMissionWinText(ChapterDBManager.Instance.currentChapter,
            ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
        mShowScoreFlag = true;

        LevelUpPopupShow();
    }

    /// <summary>
    /// Same three-step count-up as the Update state machine, written as a coroutine with a fresh
    /// local timer for each 0.75-second wait.
    /// </summary>
    IEnumerator ShowScoreCoroutine()
    {
        int finalscore = mMainScore + mHeadShotScore;
        float counter = 0;
        float time_ = 0.75f;
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
        _RewardText.GetComponent<AnimateScore>().StartCount(0, mMainScore, AnimateScore.AnimateType.Incremental, 1.0f);
        while (counter < time_)
        {
            counter += Time.unscaledDeltaTime;
            yield return null;
        }

        counter = 0;
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
        _HeadShotText.GetComponent<AnimateScore>().StartCount(0, mHeadShotScore, AnimateScore.AnimateType.Incremental, 1.0f);
        while (counter < time_)
        {
            counter += Time.unscaledDeltaTime;
            yield return null;
        }

        counter = 0;
        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.COIN_INCREMENT, false, 1.0f);
        _TotalText.GetComponent<AnimateScore>().StartCount(0, finalscore, AnimateScore.AnimateType.Incremental, 1.0f);
        while (counter < time_)
        {
            counter += Time.unscaledDeltaTime;
            yield return null;
        }

        int fbCoinValue = (mMainScore + mHeadShotScore)/4;
        if (_FBText.gameObject.activeInHierarchy)
        {
            _FBText.GetComponent<AnimateScore>().StartCount(0, fbCoinValue, AnimateScore.AnimateType.Incremental, 1.0f);
        }
        if (_VideoText.gameObject.activeInHierarchy)
        {
            _VideoText.GetComponent<AnimateScore>().StartCount(0, fbCoinValue, AnimateScore.AnimateType.Incremental, 1.0f);
        }
    }

    #endregion Private Methods
    #region Override
    /// <summary>
    /// The enter trigger name comes from initState, so the animator must have a trigger with the
    /// same name.
    /// </summary>
    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    /// <summary>
    /// Whatever state is passed, the next scene is mission selection; the passed state is cached on
    /// StateController for use afterward, and the exit animation is triggered.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
        StateController.Instance.NextSceneState = UIScreenState.MissionSelection;
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    /// <summary>
    /// Returns null, so no back target is supplied for this screen.
    /// </summary>
    protected override StateInfo BackState()
    {
        return null;
    }
    #endregion Override

    #region Private Methods for Level UP

    /// <summary>
    /// Grants the mission's XP, showing a level-up popup when incrementXP reports a level up,
    /// always submits the current XP to the leaderboard, and then checks for a chapter unlock. Both
    /// popups can open from one win.
    /// </summary>
    private void LevelUpPopupShow()
    {
        int xp = ChapterDBManager.Instance.getMissionXP(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);

        //For Replay missions take only 10% of the mission XP
        if (ChapterDBManager.Instance.currentMission !=
            ChapterDBManager.Instance.getMaxMissionPlayed(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex))
        {
            xp = GetPercentageScore(xp, 10);
        }
        if (XPManager.Instance.incrementXP(xp))
        {
            mDimond = XPManager.Instance.GetLevelUpReward();
            // -1 is passed to the popup as the energy value; the actual refill to maximum happens
            // in ResultLevelupPopup.
            mEnergy = -1;

            LevelUpPopup popup = PopupManager.Instance.ShowPopup("PfLevelUpPopup", ResultLevelupPopup, false) as LevelUpPopup;
            popup.Level(XPManager.Instance.GetLevelNo());
            popup.Dimond(mDimond);
            popup.Energy(mEnergy);
            mIsLevelUP=true;
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.LEVEL_UP, false, 1.0f);
        }

        GameSocialAdapter.Instance.SubmitLeaderboardScore("YOUR_LEADERBOARD_ID",
            XPManager.Instance.CurrentXP);

        // IsChapterUnlocked also increments the unlocked chapter count as a side effect, so it
        // must be called only once per win.
        if (IsChapterUnlocked())
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Chapter Unlock", null);    //Chapter UNLOCK KPI
            mIsBoss=true;
            SoundManager.Instance.StopSFXSound();
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.CHAPTER_UNLOCK, false, 1.0f);
            GenericPopup popup = PopupManager.Instance.ShowPopup("PfNewChapterUnlocked", ResultNewChapterUnlocked, false) as GenericPopup;
            // Chapter indices start at zero and the popup names the next chapter in one-based
            // form; e.g. winning in chapter index 0 shows "Chapter 2 Unlocked".
            popup.BodyText = "Chapter " + (ChapterDBManager.Instance.currentChapter + 2) + " Unlocked";
        }
    }


    /// <summary>
    /// Unlocks the next chapter only when the win is the last mission of the chapter's boss mission
    /// type, the chapter is not the last, and the next chapter is not already unlocked. Example:
    /// boss type with 5 missions, so mission 4 is the last one checked.
    /// </summary>
    private bool IsChapterUnlocked()
    {
        int bossIndex = ChapterDBManager.Instance.GetMissionIndex(ChapterDBManager.Instance.currentChapter, ChapterDBManager.MissionType.BOSS);
        int maxMissionCount = ChapterDBManager.Instance.getNoofMissionsInAMissionType(ChapterDBManager.Instance.currentChapter, bossIndex);

        //Check if current level is boss and it is last mission
        if (bossIndex == ChapterDBManager.Instance.currentMissionIndex && ChapterDBManager.Instance.currentMission == maxMissionCount - 1)
        {

            if (IsLastChapter(ChapterDBManager.Instance.currentChapter))
            {
                return false;
            }

            if (IsChapterAlradyUnlocked(ChapterDBManager.Instance.currentChapter))
            {
                return false;
            }

            ChapterDBManager.Instance.incrementChapters();

            return true;
        }

        return false;
    }

    /// <summary>
    /// A chapter is treated as already unlocked when the game has a single chapter or when its
    /// index is below the unlocked count; e.g. with 3 chapters unlocked, index 1 gives true and
    /// index 2 gives false.
    /// </summary>
    private bool IsChapterAlradyUnlocked(int chapterNo_)
    {
        // If we have only one chapter. It means game is yet to add first chapter

        if (MissionDBManager.Instance.getNoOfChapters() == 1)
        {
            return true;
        }

        if (chapterNo_ < ChapterDBManager.Instance.chaptersUnlocked)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Chapters are counted from zero, so with 5 chapters only index 4 is the last.
    /// </summary>
    private bool IsLastChapter(int chapterNo_)
    {
        if (MissionDBManager.Instance.getNoOfChapters() - 1 == chapterNo_)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Option 1 collects: adds the stored diamonds, refills energy to the maximum and closes the
    /// popup. Option 2 logs and starts a Facebook share but leaves the popup open. Other values do
    /// nothing.
    /// </summary>
    public void ResultLevelupPopup(int pOption)
    {
        if(pOption == 1)
        {
            CurrencyManager.Instance.incrementPremiumCurrency(mDimond);
            EnergyManager.Instance.setEnergyVal(EnergyManager.Instance.getMaxEnergy());

            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Level Up", new Dictionary<string, object>
            {
                {"Action","Collect"},
                {"Energy",10},
                {"XP",XPManager .Instance.CurrentXP},
                {"User_Level",XPManager .Instance.GetLevelNo()},
                {"Currency_Id","Diamond"},
                {"Currency_Value",mDimond},
                {"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
            });
            PopupManager.Instance.HidePopup();
        }

        if(pOption == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Level Up", new Dictionary<string, object>
            {
                {"Action","FBShare"},
                {"Diamond",mDimond},
                {"Energy",10},
                {"XP",XPManager .Instance.CurrentXP},
                {"User_Level",XPManager .Instance.GetLevelNo()},
                {"Currency_Id","Diamond"},
                {"Currency_Value",mDimond},
                {"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
            });
            FacebookAdapter.Instance.CallFBShareAtLevelUp();
        }
    }

    /// <summary>
    /// Option 1 closes the unlock popup; option 2 starts a share and leaves it open.
    /// </summary>
    public void ResultNewChapterUnlocked(int pOption)
    {
        if(pOption == 1)
        {
            PopupManager.Instance.HidePopup();
        }

        if(pOption == 2)
        {
            FacebookAdapter.Instance.CallFBShareChapterUp();
        }
    }
    #endregion Level UP

    #region Point of Sale
    /// <summary>
    /// Offers a rewarded video worth a quarter of the coins earned. The try only guards analytics,
    /// so a logging failure is written to the log and the ad is still requested, with mainScore
    /// kept if it was computed before the failure.
    /// </summary>
    public void OnRewardButtonClicked()
    {
        int mainScore = 0;
        try
        {
            mainScore = (mMainScore + mHeadShotScore)/4;
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS BT More Reward", new Dictionary<string, object>
            {
                {"MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter)},
                {"Mission_No",missionNo+1},
                {"Character_Level",currentSubRole},
                {"Action","Watch Video"},
                {"XP",XPManager .Instance.CurrentXP},
                {"User_Level",XPManager .Instance.GetLevelNo()},
                {"Currency_Id","Coins"},
                {"Currency_Value",mainScore},
                {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
            });
        }
        catch
        {
            Debug.Log("OnRewardButtonClicked Error");
        }
        PokktAdapter.Instance.ShowRewardedAdAtMission(mainScore);
    }

    /// <summary>
    /// Same pattern as the video reward: logging failures are swallowed so the share link is still
    /// called with a quarter of the coins earned.
    /// </summary>
    public void OnFBShareButtonClicked()
    {
        int mainScore = 0;
            try
            {
                mainScore = (mMainScore + mHeadShotScore) / 4;
                CommonAnalyticAdapter.Instance.LogEventWithParams("GS BT More Reward", new Dictionary<string, object>
                {
                    {"MissionType_ChapterName",sMissionType + "_" +MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter)},
                    {"Mission_No",missionNo+1},
                    {"Character_Level",currentSubRole},
                    {"Action","FbShare"},
                    {"XP",XPManager .Instance.CurrentXP},
                    {"User_Level",XPManager .Instance.GetLevelNo()},
                    {"Currency_Id","Coins"},
                    {"Currency_Value",mainScore},
                    {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
                });


            }
            catch
            {
                Debug.Log("OnFBShareButtonClicked Error");
            }
            FacebookAdapter.Instance.CalledShareLink(mainScore);
    }
    #endregion Point of Sale

    #region Point of Sale Callback
    /// <summary>
    /// After a rewarded ad completes the panel is dimmed to 20% opacity and made non-interactive,
    /// so neither reward button can be used again on this screen.
    /// </summary>
    private void cbOnAdCompleted()
    {
        RewardPanel.interactable = false;
        RewardPanel.alpha = 0.2f;
    }

    /// <summary>
    /// Same lockout after a completed share, so the player gets only one of the two bonuses.
    /// </summary>
    private void cbOnShareCompleted()
    {
        RewardPanel.interactable = false;
        RewardPanel.alpha = 0.2f;
    }
    #endregion Point of Sale Callback

    #region Achievement
    /// <summary>
    /// Increments the saved counter for either non-boss or boss wins depending on whether the
    /// current mission type is the chapter's boss type, then passes the new total to the
    /// achievement handler.
    /// </summary>
    private void SuccessAchievement()
    {
        if (ChapterDBManager.Instance.currentMissionIndex != ChapterDBManager.Instance.GetMissionIndex(ChapterDBManager.Instance.currentChapter, ChapterDBManager.MissionType.BOSS))
        {
            int successNormalTotal = SavedData.GetData(SavedData.INT_PREF.PREF_NORMAL_SUCCESS);
            successNormalTotal++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_NORMAL_SUCCESS, successNormalTotal);
            AchievementHandler.Instance.SuccessPrimaryTotal(successNormalTotal);
        }
        else if (ChapterDBManager.Instance.currentMissionIndex == ChapterDBManager.Instance.GetMissionIndex(ChapterDBManager.Instance.currentChapter, ChapterDBManager.MissionType.BOSS))
        {
            int successBossTotal = SavedData.GetData(SavedData.INT_PREF.PREF_BOSS_SUCCESS);
            successBossTotal++;
            SavedData.StoreData(SavedData.INT_PREF.PREF_BOSS_SUCCESS, successBossTotal);
            AchievementHandler.Instance.SuccessBossTotal(successBossTotal);
        }
    }
    #endregion Achievement
    #region Feedback Analytic
    /// <summary>
    /// Both win counters are incremented on every win before any check. Popups are considered only
    /// when no level-up or unlock popup is showing, with priority: every 15th win a feedback
    /// question, otherwise every 9th win a rating request if the player has not rated, otherwise
    /// every 4th win an interstitial ad. Example: win 36 matches 9 and 4, so the rating popup shows
    /// and the ad does not; win 45 shows the question popup.
    /// </summary>
    private void HandleFeedbackAnalyticCondition()
    {
        SavedData.StoreData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT,SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)+1);
        SavedData.StoreData(SavedData.INT_PREF.PREF_WINCOUNT_DAIMONDBONUS,SavedData.GetData(SavedData.INT_PREF.PREF_WINCOUNT_DAIMONDBONUS)+1);
        Debug.Log("PREF_MISSIONWIN_COUNT"+SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT));
        if((!mIsLevelUP)&&(!mIsBoss))
        {
            int pokkCount = SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)%4;
            int rateUsPopupComeCount=SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)%9;
            int feedbackPopup=SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)%15;
            Debug.Log("rateUsPopupComeCount"+rateUsPopupComeCount);
            if((feedbackPopup==0)&&(SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)!=0))
            {
                SoundManager.Instance.PlayVoiceOverSound(SoundManager.VOICEOVER.Feedback,false,1.0f);
                popupQuestion = PopupManager.Instance.ShowPopup("PfQuestionPopup", ResultQuestionPopup, false) as QuestionPopup;
                popupQuestion.Reward(50);
            }
            else if((rateUsPopupComeCount==0)&&(SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT)!=0)&&(SavedData.GetData(SavedData.STR_PREF.PREF_ISRATE)!="true"))
            {
                // Range with integer bounds excludes the upper bound, so value is 0 or 1 and one
                // of the two voice lines always plays.
                int value=UnityEngine.Random.Range(0,2);
                if(value==0)
                {
                    SoundManager.Instance.PlayVoiceOverSound(SoundManager.VOICEOVER.Rateit_1,false,1.0f);
                }
                else if(value==1)
                {
                    SoundManager.Instance.PlayVoiceOverSound(SoundManager.VOICEOVER.RateIt_2,false,1.0f);
                }
                RatingPopup popupQuestion=PopupManager.Instance.ShowPopup("PfRatingPopup",ResultRatingPopup,true)as RatingPopup;
                popupQuestion.Reward(1);
            }
            else if(pokkCount==0)
            {
                Debug.Log("rateUsPopupComeCount for ad"+SavedData.GetData(SavedData.INT_PREF.PREF_MISSIONWIN_COUNT));
                HeyZapAdapter.Instance.ShowHeyZap();
            }

        }
    }

    /// <summary>
    /// Answers 1 to 4 map to answer indices 0 to 3; each grants 50 coins, logs the shown question
    /// and answer and closes the popup. Any other result leaves the popup open with no reward. The
    /// question index is read from the popup kept in popupQuestion.
    /// </summary>
    private void ResultQuestionPopup(int result_)
    {
        string st;
        st=popupQuestion.random.ToString();
        if (result_ == 1)
        {
            CurrencyManager.Instance.incrementInGameCurrency(50);
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Feedback <"+st+">", new Dictionary<string, object>
            {
                {"Question",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Question},
                {"Selection",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Answers[0]},
                {"Currency_Id","Coins"},
                {"Currency_Value",50},
                {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
            });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            CurrencyManager.Instance.incrementInGameCurrency(50);
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Feedback <"+st+">", new Dictionary<string, object>
            {
                {"Question",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Question},
                {"Selection",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Answers[1]},
                {"Currency_Id","Coins"},
                {"Currency_Value",50},
                {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
            });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 3)
        {
            CurrencyManager.Instance.incrementInGameCurrency(50);
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Feedback <"+st+">", new Dictionary<string, object>
            {
                {"Question",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Question},
                {"Selection",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Answers[2]},
                {"Currency_Id","Coins"},
                {"Currency_Value",50},
                {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
            });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 4)
        {
            CurrencyManager.Instance.incrementInGameCurrency(50);
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Feedback <"+st+">", new Dictionary<string, object>
            {
                {"Question",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Question},
                {"Selection",ReviewQuestionList.Instance.QuestionList[popupQuestion.random]._Answers[3]},
                {"Currency_Id","Coins"},
                {"Currency_Value",50},
                {"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
            });
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// 1 or -1 is treated as cancel. 2 saves the rated flag, which stops future rating popups in
    /// HandleFeedbackAnalyticCondition, and grants 1 premium currency; if storing or granting
    /// throws, the error is logged and the store page still opens.
    /// </summary>
    private void ResultRatingPopup(int result_)
    {
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Rate Us", new Dictionary<string, object>
            {
                {"Action","Cancel"}
            });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            try
            {
                SavedData.StoreData(SavedData.STR_PREF.PREF_ISRATE,"true");
                CurrencyManager.Instance.incrementPremiumCurrency(1);
            }
            catch (Exception e)
            {
                Debug.Log("Error from RateUs Popup "+e);
            }
            CommonAnalyticAdapter.Instance.LogEventWithParams("GS PP Rate Us", new Dictionary<string, object>
            {
                {"Action","Rate"}
            });

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenvilin.sk3d");
            PopupManager.Instance.HidePopup();
        }
    }
    #endregion Feedback Analytic

    /// <summary>
    /// Three win voice lines for PlayWinSound to choose from.
    /// </summary>
    private List<SoundManager.VOICEOVER> mWinScreenElementSoundList = new List<SoundManager.VOICEOVER>
    {
       SoundManager.VOICEOVER.Win_Screen_Kaamal,
       SoundManager.VOICEOVER.Win_Screen_TooGood,
       SoundManager.VOICEOVER.Win_Screen_WellPlayed,
	};

    /// <summary>
    /// Random.Range with integer bounds excludes Count, so the index is always valid, here 0 to 2.
    /// </summary>
    private void PlayWinSound()
    {
        int index = UnityEngine.Random.Range(0, mWinScreenElementSoundList.Count);
        SoundManager.Instance.PlayVoiceOverSound(mWinScreenElementSoundList[index], false, 1f);
    }
}
