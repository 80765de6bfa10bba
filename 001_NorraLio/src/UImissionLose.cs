/*
 * The screen shown after a lost mission. On Start it stops audio and may play a random retry voice
 * line, then runs the enter animation. It decides whether to offer an upgrade by comparing the
 * current character's stats with the mission's recommended values, picks a loss tip from the
 * chapter lose count and caches mission and character names for analytics. The upgrade, retry and
 * quit buttons each log a "GF SC Game Failed" event, unload the FPS objects and leave through
 * LoadScreen. Retry costs energy; when energy is short, ResultEnergyPopup handles the popup and
 * can chain to the diamond-shortage and no-ads popups.
 */
using UnityEngine;
using UnityEngine.UI;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using System.Collections.Generic;
public class UIMissionLose : UIScreen
{
    /// <summary>
    /// Fetched in Start; SetEnterAnimation and SetExitAnimation both use it, so neither may run
    /// before Start has assigned it.
    /// </summary>
    private Animator mAnimator;
    /// <summary>
    /// Set to 5 and 3 only when a retry finds energy short; ResultEnergyPopup charges mDimond, so
    /// before that they hold 0.
    /// </summary>
    int mDimond;
    int mEnergy;
    [SerializeField]
    private Text _MessageText;
    [SerializeField]
    private Text _InstructionText;
    [SerializeField]
    private GameObject _UpgradeButton;
    [SerializeField]
    private GameObject _UpgradeWarningParent;
    [SerializeField]
    private Button _QuitButton;
    [SerializeField]
    private Button _RetryButton;
    [SerializeField]
    private GameObject _UpgradePatch;
    [SerializeField]
    private Text _BulletsMaxoutText;
 
    /// <summary>
    /// Finds the scene's MissionManager on first read and caches it. If none exists it stays null
    /// and every later read searches again. Analytics and the bullet max-out check read it.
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
        set
        {
            mMissionManagerRef = value;
        }
    }

    /// <summary>
    /// Filled in Start and sent as analytics parameters by all three button handlers.
    /// </summary>
    int missionNo;
    string sMissionType;
    string currentSubRole;
    /// <summary>
    /// Static, so the count survives across every lose screen in the app session, not just this
    /// instance; OnRetryButtonClicked uses it to show an ad on every third retry.
    /// </summary>
    static int Count = 0;

    MissionManager mMissionManagerRef = null;

    int mRetryCount;

    /// <summary>
    /// Eleven voice lines; PlayRetrySound picks one at random each time the screen starts outside
    /// the ISFTUEMission case.
    /// </summary>
    List<SoundManager.VOICEOVER> mRetryElementSoundList = new List<SoundManager.VOICEOVER>()
    {
        SoundManager.VOICEOVER.Retry_1,
        SoundManager.VOICEOVER.Retry_2,
        SoundManager.VOICEOVER.Retry_3,
        SoundManager.VOICEOVER.Retry_4,
        SoundManager.VOICEOVER.Retry_5,
        SoundManager.VOICEOVER.Retry_6,
        SoundManager.VOICEOVER.Retry_7,
        SoundManager.VOICEOVER.Retry_8,
        SoundManager.VOICEOVER.Retry_9,
        SoundManager.VOICEOVER.Retry_10,
        SoundManager.VOICEOVER.Retry_11
    };

    private void Start()
    {
        SoundManager.Instance.StopAllAudio();

        // Returns true for the mission that skips the retry voice line; every other mission plays
        // one.
        if (!ChapterDBManager.Instance.ISFTUEMission())
        {
            PlayRetrySound();
        }

        mAnimator = GetComponent<Animator>();

        // Must follow the GetComponent call above, since it triggers on mAnimator.
        SetEnterAnimation();
        // Also increments ChapterLoseCount, so each time this screen starts it counts as one more
        // loss.
        ShowLosePanel();
        // Runs inside a try block, so a missing MissionManager is logged rather than aborting the
        // rest of Start.
        SetMaxBulletCountTrue();

        missionNo = ChapterDBManager.Instance.currentMission;
        sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(
            ChapterDBManager.Instance.currentChapter,
            ChapterDBManager.Instance.currentMissionIndex);

        currentSubRole = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        Debug.Log("sMissionType=========================" + sMissionType);
    }

    private void ShowLosePanel()
    {
        // ShowUpgrade only reads data, so the second call below gives the same answer as this one.
        // The upgrade button and warning show when any recommended stat is unmet; otherwise the
        // plain patch shows instead.
        if (ShowUpgrade())
        {
            _UpgradeButton.SetActive(true);
            _UpgradeWarningParent.SetActive(true);
            _UpgradePatch.SetActive(false);
        }
        else
        {
            _UpgradeButton.SetActive(false);
            _UpgradeWarningParent.SetActive(false);
            _UpgradePatch.SetActive(true);
        }

        // While the upgrade FTUE is active and an upgrade is offered, quit and retry are disabled,
        // leaving the upgrade button as the only way on.
        if (ChapterDBManager.Instance.IsUpgradeFTUE() && ShowUpgrade())
        {
            _QuitButton.interactable = false;
            _RetryButton.interactable = false;
        }

        _MessageText.text = ChapterDBManager.Instance.getMissionLostText(
            ChapterDBManager.Instance.currentChapter,
            ChapterDBManager.Instance.currentMissionIndex,
            ChapterDBManager.Instance.currentMission);

        int noOfLostTips = ChapterDBManager.Instance.getNoOfLostTips(
            ChapterDBManager.Instance.currentChapter,
            ChapterDBManager.Instance.currentMissionIndex,
            ChapterDBManager.Instance.currentMission);

        // The lose count indexes the tips until it runs past them; after that the last tip
        // repeats. Example with 3 tips: counts 0, 1, 2 show tips 0, 1, 2; a count of 3 or more
        // shows tip 2.
        if (ChapterDBManager.Instance.ChapterLoseCount >= noOfLostTips)
        {
            _InstructionText.text = ChapterDBManager.Instance.getMissionLostTip(
                ChapterDBManager.Instance.currentChapter,
                ChapterDBManager.Instance.currentMissionIndex,
                ChapterDBManager.Instance.currentMission,
                noOfLostTips - 1);
        }
        else
        {
            _InstructionText.text = ChapterDBManager.Instance.getMissionLostTip(
                ChapterDBManager.Instance.currentChapter,
                ChapterDBManager.Instance.currentMissionIndex,
                ChapterDBManager.Instance.currentMission,
                ChapterDBManager.Instance.ChapterLoseCount);
        }
        // Incremented after the tip is chosen, so the first loss shows tip 0.
        ChapterDBManager.Instance.ChapterLoseCount++;
    }
    public void OnUpgradeButtonClicked()
    {
        // The retry streak ends here; HandleRetryEventAnalytics also resets it on exit, because
        // the next state is not MissionDetail.
        CommonAnalyticAdapter.Instance.InGameRetryCount = 0;
        CommonAnalyticAdapter.Instance.LogEventWithParams("GF SC Game Failed",
                        new Dictionary<string, object>()
                        { 
                            {"MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },                          
                            {"Mission_No",missionNo},
                            {"Character_Level",currentSubRole},
                            {"Duration",(int)MissionManagerRef.durationOfMissionPlay},
                            {"Action","Upgrade"},
                            {"XP", XPManager.Instance.CurrentXP}, 
                            {"Level", XPManager.Instance.GetLevelNo()},
                        });

        UnloadFPS();
        // Outside FTUE the IsFromMissionSelction flag is set; during FTUE the event for step 2 is
        // logged instead.
        if (!ChapterDBManager.Instance.ISFTUE())
        {
            ChapterDBManager.Instance.IsFromMissionSelction = true;
        }

        if (ChapterDBManager.Instance.ISFTUE())
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <2>", new Dictionary<string, object>() { { "Step", 2 } });
        }
        GameHeroManager.Instance.GetBackToOriginalParent();
        // Loads through the Loading scene, with Upgrade stored as the scene to reach next.
        LoadScreen(UIScreenState.Upgrade, true);
    }

    public void OnRetryButtonClicked()
    {
        // Read before the exit animation bumps the counter, so the event reports this retry as
        // number n+1. Example: after 0 earlier retries it logs 1, and HandleRetryEventAnalytics
        // then raises the counter to 1.
        int RetryCount = CommonAnalyticAdapter.Instance.InGameRetryCount;
        CommonAnalyticAdapter.Instance.LogEventWithParams("GF SC Game Failed",
                      new Dictionary<string, object>()
                        { 
                            {"MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },                          
                            {"Mission_No",missionNo},
                            {"Character_Level",currentSubRole},
                            {"Duration",(int)MissionManagerRef.durationOfMissionPlay},
                            {"Action","Retry"},
                            {"RetryCount", RetryCount+1},
                            {"XP", XPManager.Instance.CurrentXP}, 
                            {"Level", XPManager.Instance.GetLevelNo()},
                        });
        Debug.Log("**********************************RetryCount" + CommonAnalyticAdapter.Instance.InGameRetryCount);
        // Count 1, 2, 3 shows the ad at 3, then again at 6, 9 and so on, whether or not the retry
        // then proceeds.
        Count++;
        if ((Count % 3) == 0)
        {
            HeyZapAdapter.Instance.ShowHeyZap();
        }

        // Runs before the energy check, so the FPS objects are unloaded even when the energy popup
        // keeps the player on this screen.
        UnloadFPS();

        // Compares current energy with the mission's energy cost. When it is short, no scene
        // change happens; the popup shows a price of 5 diamonds and an energy figure of 3, and its
        // choice is handled by ResultEnergyPopup.
        if (!EnergyManager.Instance.IsEnoughEnergy(ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission)))
        {
            mDimond = 5;
            mEnergy = 3;
            EnergyPopup ep = PopupManager.Instance.ShowPopup("PfEnergyPopup", ResultEnergyPopup, true) as EnergyPopup;
            ep.Dimond(mDimond);
            ep.Energy(mEnergy);
        }
        else
        {
            GameHeroManager.Instance.GetBackToOriginalParent();
            // The mission's energy cost is deducted before the game is reloaded and the Loading
            // scene leads to MissionDetail.
            EnergyManager.Instance.decrementEnenrgy(ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission));
            ChapterDBManager.Instance.LoadGame();
            LoadScreen(UIScreenState.MissionDetail, true);
        }
    }

    /// <summary>
    /// Acts only when both an FPSIndividualData and an FpsHandler exist in the scene; if either is
    /// missing, nothing is unloaded or hidden.
    /// </summary>
    public void UnloadFPS()
    {
        FPSIndividualData mFPSData = FindObjectOfType<FPSIndividualData>();
        FpsHandler mFPSRef = FindObjectOfType<FpsHandler>();
        if (mFPSData != null && mFPSRef != null)
        {
            mFPSData.UnloadDynamicObjectTOFps();
            mFPSRef.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Logs the quit, plays the quit sound, unloads the FPS objects and loads MissionSelection
    /// through the Loading scene.
    /// </summary>
    public void OnQuitButtonClicked()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("GF SC Game Failed",
                     new Dictionary<string, object>()
                        { 
                            {"MissionType_ChapterName",sMissionType+"_"+MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },                          
                            {"Mission_No",missionNo},
                            {"Character_Level",currentSubRole},
                            {"Duration",(int)MissionManagerRef.durationOfMissionPlay},
                            {"Action","Quit"},
                            {"XP", XPManager.Instance.CurrentXP}, 
                            {"Level", XPManager.Instance.GetLevelNo()},
                        });

        SoundManager.Instance.PlayQuitSound();

        UnloadFPS();
        GameHeroManager.Instance.GetBackToOriginalParent();
        LoadScreen(UIScreenState.MissionSelection,true);
    }



    /// <summary>
    /// With sceneLoad_ true, the target goes into NextSceneState and the screen exits to Loading;
    /// otherwise it exits straight to the target. Every caller here passes true.
    /// </summary>
    void LoadScreen(StateInfo screenState_, bool sceneLoad_ = false)
    {
        if (sceneLoad_)
        {
            StateController.Instance.NextSceneState = screenState_;
            SetExitAnimation(UIScreenState.Loading);
        }
        else
        {
            SetExitAnimation(screenState_);
        }
    }
    /// <summary>
    /// Fires the animator trigger named after initState.
    /// </summary>
    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }
    /// <summary>
    /// The retry counter is updated first, from NextSceneState, so LoadScreen must set that state
    /// before calling here. Then the exit target is cached and the Exit trigger is fired.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
        HandleRetryEventAnalytics();
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    /// <summary>
    /// Counts consecutive retries. Leaving for MissionDetail adds one; leaving for any other next
    /// scene resets the count to 0.
    /// </summary>
    void HandleRetryEventAnalytics()
    {
        if (StateController.Instance.NextSceneState == UIScreenState.MissionDetail)
        {
            CommonAnalyticAdapter.Instance.InGameRetryCount += 1;
        }
        else
        {
            CommonAnalyticAdapter.Instance.InGameRetryCount = 0;
        }
    }

    /// <summary>
    /// Returns true when at least one recommended stat is above the character's value. accuracy
    /// starts at 1; once any recommendation returns 2, the rest are no longer checked. With no
    /// recommendations it returns false. Example: power 60 against a recommendation of 50 gives 1,
    /// then range 20 against 30 gives 2, so the result is true.
    /// </summary>
    bool ShowUpgrade()
    {
        var accuracy = 1;

        int recindex = ChapterDBManager.Instance.noOfRecommendationsPerMission(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);

        for (int no = 0; no < recindex; no++)
        {
            CharDBManager.Stats statsType = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(
                ChapterDBManager.Instance.currentChapter,
                ChapterDBManager.Instance.currentMissionIndex,
                ChapterDBManager.Instance.currentMission,
                no);
            if (accuracy != 2)
            {
                accuracy = GetRecommendedData(statsType, no);
            }
        }

        if (accuracy == 1)
        {
            return false;

        }
        else if (accuracy == 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 1 when the character's stat meets or beats the mission's value and 2 when it falls
    /// short. For a stat type outside these cases both values stay at -1, and -1 &gt;= -1 gives 1,
    /// which counts as met.
    /// </summary>
    int GetRecommendedData(CharDBManager.Stats statsType_, int recommndno_)
    {
        float CharVal = -1.0f;
        float MisVal = -1.0f;
        switch (statsType_)
        {
            case CharDBManager.Stats.GUN_POWER:
                CharVal = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;
            case CharDBManager.Stats.GUN_RANGE:
                CharVal = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;
            case CharDBManager.Stats.GUN_ZOOM:
                CharVal = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;
            case CharDBManager.Stats.GUN_STABILITY:
                CharVal = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;
            case CharDBManager.Stats.GUN_CLIPSIZE:
                CharVal = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;
            case CharDBManager.Stats.GUN_MELEE_POWER:
                CharVal = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                MisVal = ChapterDBManager.Instance.getRecommendationElementValue(
                    ChapterDBManager.Instance.currentChapter,
                    ChapterDBManager.Instance.currentMissionIndex,
                    ChapterDBManager.Instance.currentMission,
                    recommndno_);
                break;

        }
        // Example: a clip size of 12 against a recommendation of 15 returns 2.
        if (CharVal >= MisVal)
        {
            return 1;
        }
        return 2;
    }
    protected override StateInfo BackState()
    {
        // Returns no back state for this screen.
        return null;
    }
    /// <summary>
    /// Handles the energy popup. Option 1 buys energy with diamonds, option 2 tries a rewarded ad,
    /// and 3 or -1 cancels with an analytics event. Any other value does nothing.
    /// </summary>
    public void ResultEnergyPopup(int pOption)
    {
        if (pOption == 1)
        {
            // With enough diamonds, mDimond is deducted, added to the persisted used-diamond
            // total, reported to achievements, and energy is set to the maximum (mEnergy is not
            // used). Without enough diamonds, the popup is swapped for the shortage popup handled
            // by ResultLessDiamond.
            if (CurrencyManager.Instance.PremiumCurrency >= mDimond)
            {
                CurrencyManager.Instance.decrementPremiumCurrency(mDimond);
                AchievementHandler.Instance._UsedDiamonds += mDimond;
                // Stores the running total rather than the amount just spent, so the saved value
                // is cumulative.
                SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS, AchievementHandler.Instance._UsedDiamonds);
                AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
                EnergyManager.Instance.setEnergyVal(EnergyManager.Instance.getMaxEnergy());
                CommonAnalyticAdapter.Instance.LogEventWithParams("GF PP Energy",
                      new Dictionary<string, object>()
                        { 
                            {"Action","Diamond Purchase"},
                            {"Reward",10},
                            {"XP", XPManager.Instance.CurrentXP}, 
                            {"Level", XPManager.Instance.GetLevelNo()},
                            {"Currency_Id","Diamond"},
                            {"Currency_Value",mDimond},
                            {"Account_Balance",CurrencyManager.Instance.PremiumCurrency},
                        });
                PopupManager.Instance.HidePopup();
            }
            else
            {
                PopupManager.Instance.HidePopup();
                GenericPopup gp = PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;
                gp.TitleText = "Insufficient Diamonds! \nDo You Want To Purchase?";
            }
        }
        else if (pOption == 2)
        {         
                PopupManager.Instance.HidePopup();
                // When no ad is available, a popup handled by ResultNoInternet explains this;
                // otherwise the rewarded ad is shown.
                if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
                {
                    GenericPopup gp = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
                    gp.BodyText = "No Ads Available In Inventory";
                }
                else
                {
                    PokktAdapter.Instance.ShowRewardedGFAdAtEnergy();
                    PopupManager.Instance.HidePopup();
                }
        }
        else if (pOption == 3 || pOption == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("GF PP Energy",
                   new Dictionary<string, object>()
                       {
                        {"Action","Cancel"},
                            {"XP", XPManager.Instance.CurrentXP}, 
                            {"Level", XPManager.Instance.GetLevelNo()},
                            {"Currency_Id","Diamond"},
                            {"Currency_Value",mDimond},
                            {"Account_Balance",CurrencyManager.Instance.PremiumCurrency},
                        });
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Handles the shortage popup. 1 or -1 logs "NO" and closes it. 2 logs "YES", marks diamonds as
    /// selected and, only if the internet check passes, loads Deals and closes the popup; with no
    /// connection the popup stays open.
    /// </summary>
    public void ResultLessDiamond(int result_)
    {
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds", new Dictionary<string, object>() { { "Action", "NO" } });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds", new Dictionary<string, object>() { { "Action", "YES" } });
            IAPAdapter.Instance.isDiamondSelected = true;
            if (IAPAdapter.Instance.CheckInternet())
            {
                LoadScreen(UIScreenState.Deals, true);
                PopupManager.Instance.HidePopup();
            }
        }
    }
    /// <summary>
    /// Turns on the max-out text when the MissionManager reports MaxBulletCount. Any exception,
    /// such as from a null MissionManagerRef, is caught and logged, and the text stays as it was.
    /// </summary>
    void SetMaxBulletCountTrue()
    {
        try
        {
            Debug.Log("Enabled " + _BulletsMaxoutText.enabled);
            Debug.Log("MaxBulletCount " + MissionManagerRef.MaxBulletCount);
            if (_BulletsMaxoutText.enabled != true && MissionManagerRef.MaxBulletCount == true)
            {
                _BulletsMaxoutText.enabled = true;
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("SetMaxBulletCountTrue exception:" + e.StackTrace);
        }
    }

    private void PlayRetrySound()
    {
        // The integer overload of Random.Range excludes its upper bound, so the index runs from 0
        // to Count - 1.
        int random = Random.Range(0, mRetryElementSoundList.Count);
        SoundManager.Instance.PlayVoiceOverSound(mRetryElementSoundList[random], false);
    }

    /// <summary>
    /// Closes the popup on 1 or -1 and ignores other values.
    /// </summary>
    public void ResultNoInternet(int _Options)
    {
        if (_Options == 1 || _Options == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }
}
