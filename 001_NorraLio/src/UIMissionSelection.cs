/*
 * Runs the mission selection screen. It picks the starting chapter, fills a static panel with the
 * chosen mission's title, energy cost, coins, XP and requirement slots, and hides the action
 * button while a mission asset bundle for a chapter above 1 is still loading. Pressing the action
 * button runs a chain of checks (daily mission, energy, role, maxed stats, requirement level). The
 * result either starts the game through LoadGame or opens a popup whose callback later loads the
 * game, leaves for the upgrade or role screen, or closes. Every method reads and writes the
 * current chapter, mission type index and mission number held in ChapterDBManager, so
 * HandleChapterChange must update them before UpdateStaticPanel redraws. A first-time-user overlay
 * is created in Start during FTUE and is hidden or destroyed as the flow moves on, and
 * daily-mission availability comes from a saved timestamp compared by calendar day.
 */
using UnityEngine;
using UnityEngine.UI;
using NorraLio.GameStateMachine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using NorraLio.AssetBundles;
using NorraLio.Popup;

// ***************** mission selection class ***********************

public class UIMissionSelection : UIScreen {

    /// <summary>
    /// Fetched in Start before SetEnterAnimation, which triggers on it.
    /// </summary>
    private Animator mAnimator;

    [SerializeField] private GameObject _ButtonPrevious;
    [SerializeField] private GameObject _ButtonNext;

    [SerializeField] private Text _MissonNumberText;
    [SerializeField] private Text _MissonTitleText;
    [SerializeField] private Text _EnergyNumberText;

    [SerializeField] private Text _MissionDescText;
    [SerializeField] private Text _MissionCoinText;
    [SerializeField] private Text _ChapterTitleText;
    [SerializeField] private Text _MissionXPText;

    /// <summary>
    /// Chapter carousel that Start fills with the chapter count and scrolls to the current chapter.
    /// </summary>
    [SerializeField] private SnapScrollrect mSnapScrollrect;

    [SerializeField] private Text ChapterInfoDwnstatus;
    [SerializeField] private Text EnvDwnstatus;
    [SerializeField] private Text MeleeDwnstatus;
    [SerializeField] private Text MissionDwnstatus;

    /// <summary>
    /// updateMissionDownloadStatus hides this while the current mission's bundle is missing and
    /// shows it again once the bundle is loaded.
    /// </summary>
    [SerializeField] private GameObject actionButtonRef;
    [SerializeField] private GameObject actionbuttonDownloadPanelRef;

    [SerializeField] private GameObject _ActiveStatobject;
    [SerializeField] private GameObject _LockedStatobject;
    [SerializeField] private GameObject _DailyMissionCompletedStatObject;

    /// <summary>
    /// Its role and stat results decide which popup OnActionButtonClicked opens, and its
    /// maxedOutSKStatsForPlay list drives checkForNewCharPurchasePopUp and directToNewChar.
    /// </summary>
    [SerializeField]
    private MissionSelectionRequired _MissionSelectionRequiredRef;
    /// <summary>
    /// Set when the energy popup opens. If the player buys a refill, ResultEnergyPopup charges
    /// mDimond diamonds and reports it to analytics.
    /// </summary>
    private int mDimond;
    private int mEnergy;
    /// <summary>
    /// Indexed by ChapterDBManager currentChapter, so it needs one entry per chapter that can
    /// become current.
    /// </summary>
    public List<MissionChapter> mMissionChapterRefList = new List<MissionChapter>();

    private enum ActionButtonState
    {
        NONE,
        ACTIVE,
        DEACTIVE
    }
    /// <summary>
    /// Step of the small state machine in updateMissionDownloadStatus. UpdateStaticPanel resets it
    /// to NONE so each newly shown mission is checked again.
    /// </summary>
    private ActionButtonState buttonState;

    [SerializeField] private Image _StaticPanelLockedObjectImage;
    [SerializeField] private Image _MissionDownloadFiller;
    [SerializeField] private Text _MisioonDownloadProgress;
    [SerializeField] private GameObject _MissionDownloadObject;

    [SerializeField] private Text _DailyMissionTimerText;
    /// <summary>
    /// True only while the daily-mission completed panel is shown. While it is set, Update rewrites
    /// the countdown text every frame.
    /// </summary>
    private bool mActivateDailyMissionTimer;

    [SerializeField] private GameObject _MissionSelectionPrefab;
    /// <summary>
    /// Overlay instance created by HandleFTUE. It stays null outside FTUE, which is why the code
    /// that touches it first checks ISFTUE.
    /// </summary>
    private GameObject mMissionSelectionPrefabFTUERef;

    public Text DailyMissionTimerText
    {
        get { return _DailyMissionTimerText; }
        set { _DailyMissionTimerText = value; }
    }

    public GameObject MissionSelectionPrefabFTUERef
    {
        get { return mMissionSelectionPrefabFTUERef; }
        set {mMissionSelectionPrefabFTUERef=value; }
    }
    private int TimeStamp;

    /// <summary>
    /// Captured in Start for analytics payloads. The warning popup handlers refresh missionNo,
    /// while NewCharPurcahsePopUpAction logs both values as they were stored.
    /// </summary>
    private int missionNo;
    private string sMissionType;

    // New Code for Mission Panel Arrow

    [SerializeField] private Button _PreviousButtonMissionPanel;
    [SerializeField] private Button _NextButtonMissionPanel;

    public Button PreviousButtonMissionPanel
    {
        get { return _PreviousButtonMissionPanel; }
        set { _PreviousButtonMissionPanel = value; }
    }

    public Button NextButtonMissionPanel
    {
        get { return _NextButtonMissionPanel; }
        set { _NextButtonMissionPanel = value; }
    }

    /// <summary>
    /// HandleFTUE sets isAgentFTUE whenever FTUE is active. The cop tips are shown only when
    /// isCopFTUE is true.
    /// </summary>
    private bool isAgentFTUE = false;
    private bool isCopFTUE=false;

    // Use this for initialization
    void Start () 
	{
        // Multi-touch stays off while this screen is up and is switched back on in
        // SetExitAnimation.
        Input.multiTouchEnabled = false;

        Debug.Log("CharDBManager.Instance.currentRole---" + CharDBManager.Instance.currentRole);
        Debug.Log("CharDBManager.Instance.SelectedCharRole---" +CharDBManager.Instance.SelectedCharRole);
        CommonAnalyticAdapter.Instance.LogEventWithParams("MS SC Mission Selection",null);
		mAnimator = GetComponent<Animator>() as Animator;
        // Must come after the Animator lookup above, because the enter trigger is set on
        // mAnimator.
        SetEnterAnimation();

        // -1 means no mission has been played yet, so the screen opens on the highest unlocked
        // chapter; otherwise it returns to the chapter played last. HandleLastMissionPlayed writes
        // that value each time a game starts.
        if (ChapterDBManager.Instance.PreviousPlayedChapter == -1)
        {
            ChapterDBManager.Instance.currentChapter = ChapterDBManager.Instance.chaptersUnlocked;
        }
        else
        {
            ChapterDBManager.Instance.currentChapter = ChapterDBManager.Instance.PreviousPlayedChapter;
        }

        // These calls fill the carousel with every chapter, scroll it to currentChapter and set
        // its arrows. The chapter must therefore be chosen above first.
        mSnapScrollrect.LoadChapters(MissionDBManager.Instance.getNoOfChapters());
        mSnapScrollrect.UpdateScreenPos();
        mSnapScrollrect.HandleChapterArrow();
        HandleMissionPanelArrow();
        

        // The overlay exists only when this runs, so later FTUE branches that use
        // MissionSelectionPrefabFTUERef rely on FTUE having been active at Start.
        if (ChapterDBManager.Instance.ISFTUE()) 
          HandleFTUE();
        
        // Kept for the analytics events of the purchase popup.
        missionNo = ChapterDBManager.Instance.currentMission;
        sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
    }

    // is FTUE Handling logic
    private void HandleFTUE()
    {
        int agentIndex = 0;
        int copIndex = 0;

        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.AGENT)
                agentIndex = i;
        }

        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.COP)
                copIndex = i;
        }

        // Any active FTUE selects the agent tip set.
        if (ChapterDBManager.Instance.ISFTUE())
        {
            isAgentFTUE = true;
        }

        // Instantiates the overlay prefab, hides its default objects and shows the role-tap tip
        // plus the right-side panel tip. The cop flag is tested before the agent flag, so cop wins
        // if both are set.
        if (isAgentFTUE || isCopFTUE)
        {
            mMissionSelectionPrefabFTUERef = Instantiate(_MissionSelectionPrefab);
            if (isCopFTUE)
            {
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_TAP_COP);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_RIGHT_SIDE_PANEL);
            }
                
            else if (isAgentFTUE)
            {
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_TAP_AGENT);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_RIGHT_SIDE_PANEL);
            }
        }
    }

    protected override void OnDisable()
    {
        // The base cleanup runs before the overlay is removed.
        base.OnDisable();

        // destroy ftue object 
        if(ChapterDBManager.Instance != null)
          if (ChapterDBManager.Instance.ISFTUE() && mMissionSelectionPrefabFTUERef != null)
          {
            // The overlay is a separate instantiated object, so it is destroyed here when the
            // screen is disabled during FTUE. The manager is null-checked before ISFTUE is called.
            Destroy(mMissionSelectionPrefabFTUERef);
          }
    }

    public void OnActionButtonClicked()
    {
        // Menu time is recorded before any branch, whether or not the game actually starts.
        UIHudMainMenu.Instance.MenuTimeSpent();

        // FTUE step 9 is logged only when the current role is the agent.
        if (ChapterDBManager.Instance.ISFTUE() && CharDBManager.Instance.currentRole == (int)CharDBManager.Roles.AGENT)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>", new Dictionary<string, object>()
            { { "Step", 9}}); 
        }

        // A daily mission skips the energy and requirement checks and goes straight to LoadGame,
        // which still deducts the mission's energy cost.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            LoadGame();
            return;
        }
        //-- Check for Energy
        int _LoseValue = ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter,
                                                                    ChapterDBManager.Instance.currentMissionIndex,
                                                                    ChapterDBManager.Instance.currentMission);
        // For other missions the energy is checked first. If it is short, the energy popup opens
        // with a cost of 5 diamonds and an amount of 3, and no other check runs on this press.
        if (!EnergyManager.Instance.IsEnoughEnergy(_LoseValue))
        {
            mDimond = 5;
            mEnergy = 3;
            EnergyPopup _Popup =
                PopupManager.Instance.ShowPopup("PfEnergyPopup", ResultEnergyPopup, true) as EnergyPopup;
            _Popup.Dimond(mDimond);
            _Popup.Energy(mEnergy);  
        }
        //-- Check for Role
        else if (_MissionSelectionRequiredRef.CurrentRoleRequiredResult ==
                 MissionSelectionRequired.MissionCondition.HARD)
        {
            // A hard role mismatch outranks every stat check. During FTUE the switch-role tip
            // replaces the default overlay objects and step 2 is logged.
            if (ChapterDBManager.Instance.ISFTUE())
            {

                MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
                MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_SWITCH_ROLE);
                CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>", new Dictionary<string, object>()
            { { "Step", 2}});
            }
            // The third argument is false during FTUE and true otherwise. The popup's answer goes
            // to MissionRoleWarningPopup.
            PopupManager.Instance.ShowPopup("Pf_PopUpUpgradeCharacterWarning",
                                            MissionRoleWarningPopup,
                                            !ChapterDBManager.Instance.ISFTUE());
        }
        //-- Check for Upgrade
        else if (checkForNewCharPurchasePopUp() && _MissionSelectionRequiredRef.CurrentRequiredResult != MissionSelectionRequired.MissionCondition.HARD)
        {
                // Reached when at least one stat is maxed for the current character and the stat
                // requirement is not HARD. The purchase popup then replaces the normal and soft
                // paths.
                PopupManager.Instance.ShowPopup("PfPopupNewCharPurchase", NewCharPurcahsePopUpAction, true);
        }
        
        else if (_MissionSelectionRequiredRef.CurrentRequiredResult ==
            MissionSelectionRequired.MissionCondition.NORMAL)
        {
            // NORMAL means the requirements are met, so the game starts without a popup.
            LoadGame();
        }
        else if (_MissionSelectionRequiredRef.CurrentRequiredResult ==
                 MissionSelectionRequired.MissionCondition.SOFT)
        {
                    // SOFT outside FTUE opens the yellow warning, letting the player upgrade,
                    // cancel or start anyway. During FTUE the game starts at once.
                    if (!ChapterDBManager.Instance.ISFTUE())
                    {
                        PopupManager.Instance.ShowPopup("Pf_PopUpUpgradeYellowWarning", MissionYellowWarningPopup, true);
                    }
                    else
                    {
                        LoadGame();
                    }
        }
        else if (_MissionSelectionRequiredRef.CurrentRequiredResult ==
                 MissionSelectionRequired.MissionCondition.HARD)
        {
            // The purchase branch above excludes HARD, so a HARD result with maxed stats lands
            // here. Outside FTUE it gets the promote variant; without maxed stats it gets the red
            // upgrade warning.
            if (!ChapterDBManager.Instance.ISFTUE())
            {
                if (checkForNewCharPurchasePopUp())
                {
                    PopupManager.Instance.ShowPopup("Pf_PopUpPromoteRedWarning",
                                                    MissionPromoteRedWarningPopup,
                                                    true);
                }
                else
                {
                    PopupManager.Instance.ShowPopup("Pf_PopUpUpgradeRedWarning",
                                                    MissionRedWarningPopup,
                                                    true);
                }
            }
            else
            {
                // During FTUE the switch-role tip is shown, and the red warning opens with false
                // as its third argument.
                MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
                MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_SWITCH_ROLE);
                PopupManager.Instance.ShowPopup("Pf_PopUpUpgradeRedWarning",
                                                MissionRedWarningPopup,
                    !ChapterDBManager.Instance.ISFTUE());
            }
        }
    }

    public bool checkForNewCharPurchasePopUp()
    {
        // True when any stat is listed as maxed; an empty list gives false.
        if (_MissionSelectionRequiredRef.maxedOutSKStatsForPlay.Count > 0)
        {
            return true;
        }
        return false;
    }

    // Character purchase popup
    public void NewCharPurcahsePopUpAction(int result)
    {
        // Callback of the purchase popup. Result 1 promotes into a new character, 2 or -1 cancels,
        // and 3 starts the mission anyway. Each path logs "MS PP Promote" with isBlocking true and
        // then hides the popup.
        Debug.Log(" resultresultresult "+ result);

        if (result == 1)
        {
            // Prepares the new-character flow: the role stays the current one, directToNewChar
            // picks the sub-role, and the mission-selection origin flag is set before the screen
            // leaves for the role screen.
            CharDBManager.isNewCharFlow = true;
            Debug.Log(" ChapterDBManager.Instance.currentMissionIndexChapterDBManager.Instance.currentMissionIndex " + ChapterDBManager.Instance.currentMissionIndex);
            CharDBManager.Instance.NewCharRole = CharDBManager.Instance.currentRole;
            CharDBManager.Instance.NewCharSubRole = directToNewChar(CharDBManager.Instance.NewCharRole);
            CharDBManager.Instance.IsFromMissionSelctionForChar = true;

            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Promote", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Promote" },
               {"isBlocking",true}
        });

            // The exit to the role screen is requested before the popup is hidden.
            SetExitAnimation(UIScreenState.RoleScreen);
            PopupManager.Instance.HidePopup();
        }
        else if (result == 2 || result == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Promote", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Cancel" },
              {"isBlocking",true}
            });

            PopupManager.Instance.HidePopup();

        }
        else if (result == 3)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Promote", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Start Mission" },
               { "isBlocking", true }
        });
            // Starts the game the same way a NORMAL requirement would, then closes the popup.
            LoadGame();

            PopupManager.Instance.HidePopup();
        }
    }

    public int directToNewChar(int role)
    {
        // Falls back to sub-role 0 when no sub-role qualifies, when the role has no sub-roles, or
        // when the maxed-stat list is empty (a count of 0 then equals the list length at i 0).
        int index = 0;
        for (int i = 0; i < CharDBManager.Instance.getNoOfSubRoles(role); i++)
        {
            float currStat = 0;
            float reqStatFreeChar = 0;
            int curStatResult = 0;
            // Counts, for sub-role i, how many listed stats that sub-role's maximum exceeds the
            // mission's recommended value for.
            for (int j = 0; j < _MissionSelectionRequiredRef.maxedOutSKStatsForPlay.Count; j++) 
            {
                CharDBManager.Stats statNameEN = _MissionSelectionRequiredRef.maxedOutSKStatsForPlay[j];

                {
                    switch (statNameEN)
                    {
                        case CharDBManager.Stats.GUN_POWER:
                            {
                                currStat = CharDBManager.Instance.getGunPowerMax(role, i);
                                reqStatFreeChar = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter,
                                                                                                 ChapterDBManager.Instance.currentMissionIndex,
                                                                                                 ChapterDBManager.Instance.currentMission,
                                                                                                 (int)statNameEN);
                                // A GUN_POWER entry counts only when the recommended value is
                                // strictly below the sub-role's maximum gun power; an equal value
                                // does not count.
                                if (reqStatFreeChar < currStat)
                                {
                                    curStatResult++;
                                }
                                
                            }
                            break;
                        case CharDBManager.Stats.GUN_RANGE:
                            {
                               
                              
                            }
                            break;
                        case CharDBManager.Stats.GUN_ZOOM:
                            {
                                
                                
                            }
                            break;
                        case CharDBManager.Stats.GUN_STABILITY:
                            {
                               
                              
                            }
                            break;
                        case CharDBManager.Stats.GUN_CLIPSIZE:
                            {
                               
                               
                            }
                            break;
                        case CharDBManager.Stats.GUN_MELEE_POWER:
                            {
                               
                               
                            }
                            break;

                        default:
                            break;

                    }

                    
                }
            }
            // The first sub-role for which every listed stat counted is returned. Example: the
            // list holds only GUN_POWER with a recommendation of 40, sub-role 0 has a maximum of
            // 35 and sub-role 1 a maximum of 50. Sub-role 0 counts 0 and is skipped; sub-role 1
            // counts 1, equal to the list length, so 1 is returned.
            if (curStatResult == _MissionSelectionRequiredRef.maxedOutSKStatsForPlay.Count)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    private void LoadGame()
    {
        // The daily timestamp is saved at launch, so IsDailyMissionAvailable reports false until
        // the next calendar day.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            SetDailyMissionTimer();
        }
        // The energy cost of the selected mission is deducted on every launch path, daily missions
        // included.
        EnergyManager.Instance.decrementEnenrgy(ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter,
                                                                                ChapterDBManager.Instance.currentMissionIndex,
                                                                                ChapterDBManager.Instance.currentMission));
        ChapterDBManager.Instance.LoadGame();
        // Runs before the exit so that the next visit to this screen reopens on this chapter.
        HandleLastMissionPlayed();
        SetExitAnimation(UIScreenState.Loading);

      
        // The HUD is hidden, memory is collected and all audio stops before the loading screen
        // takes over.
        GameObject.Find("PfHUD").SetActive(false);

        System.GC.Collect();
        SoundManager.Instance.StopAllAudio();
    }

    private void HandleLastMissionPlayed()
    {
        // Each flag compares the current selection with the one saved on the previous launch.
        bool isSameChapter = ChapterDBManager.Instance.currentChapter == ChapterDBManager.Instance.PreviousPlayedChapter ? true : false;
        bool isSameMissionType = ChapterDBManager.Instance.currentMissionIndex == ChapterDBManager.Instance.PreviousPlayedMissionType ? true : false;
        bool isSameMissionNo = ChapterDBManager.Instance.currentMission == ChapterDBManager.Instance.PreviousPlayedMissionNo ? true : false;

        // The lose count is reset only when chapter, mission type and mission number all differ.
        // For example, the same chapter with a different mission keeps the count.
        if (!isSameChapter && !isSameMissionType && !isSameMissionNo)
        {
            ChapterDBManager.Instance.ChapterLoseCount = 0;
        }
        // The current selection becomes the previous one for the next launch and for Start's
        // choice of chapter.
        ChapterDBManager.Instance.PreviousPlayedChapter = ChapterDBManager.Instance.currentChapter;
        ChapterDBManager.Instance.PreviousPlayedMissionType = ChapterDBManager.Instance.currentMissionIndex;
        ChapterDBManager.Instance.PreviousPlayedMissionNo = ChapterDBManager.Instance.currentMission;

    }

    public override void SetEnterAnimation()
    {
        // The trigger name comes from the base screen's initState.
        mAnimator.SetTrigger(initState.ToString());
    }

    public override void SetExitAnimation(StateInfo state_)
    {
        // Undoes the multi-touch lock set in Start.
        Input.multiTouchEnabled = true;

        // Any action, tap or role tips still on the overlay are hidden when the screen leaves
        // during FTUE.
        if (ChapterDBManager.Instance != null)
            if (ChapterDBManager.Instance.ISFTUE() && mMissionSelectionPrefabFTUERef != null)
            {
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_PRESS_ACTION);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_TAP_AGENT);
                mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_TAP_COP);
    
            }

        // Records MissionDetail as the next scene state and caches the requested target before the
        // exit trigger fires.
        StateController.Instance.NextSceneState = UIScreenState.MissionDetail;
		StateController.Instance.CachedState = state_;

		mAnimator.SetTrigger (AnimationStates.Exit.ToString());
	}

    #region Static Panel Data
    public void UpdateStaticPanel()
    {
        // A new mission or chapter is about to be shown, so the download gate starts over.
        buttonState = ActionButtonState.NONE;

        _ChapterTitleText.text = MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter);

        // DOWNLOAD and LOCKED both show the locked panel. Only ACTIVE fills in the mission
        // details.
        switch (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].CurrChapterStatus)
        {
            case MissionChapter.ChapterStatus.ACTIVE:
                ShowActiveStaticPanel();
                break;
            case MissionChapter.ChapterStatus.DOWNLOAD:
                ShowLockedStaticPanel();
                break;
            case MissionChapter.ChapterStatus.LOCKED:
                ShowLockedStaticPanel();
                break;
            default:
                break;
        }
    }

    private void ShowLockedStaticPanel()
    {
        _ActiveStatobject.SetActive(false);
        _LockedStatobject.SetActive(true);
        mActivateDailyMissionTimer = false;
        _DailyMissionCompletedStatObject.SetActive(false);
        
        // The locked panel borrows the sprite of the chapter's download background, but only when
        // that object carries an Image.
        if ((MissionDBManager.Instance.getChapterDownloadBG(ChapterDBManager.Instance.currentChapter).GetComponent<Image>()) != null)
        {
            _StaticPanelLockedObjectImage.sprite = (MissionDBManager.Instance.getChapterDownloadBG(ChapterDBManager.Instance.currentChapter).GetComponent<Image>()).sprite;
        }

        
    }

    private void ShowActiveStaticPanel()
    {
        // A daily mission already played today shows the completed panel and starts the countdown
        // instead of the mission details.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected() && !IsDailyMissionAvailable())
        {
            _ActiveStatobject.SetActive(false);
            _LockedStatobject.SetActive(false);
            _DailyMissionCompletedStatObject.SetActive(true);
            mActivateDailyMissionTimer = true;
            return;
        }
        
        // Arrows are refreshed on each redraw so they match the mission now shown.
        HandleMissionPanelArrow();

        _ActiveStatobject.SetActive(true);
        _LockedStatobject.SetActive(false);
        mActivateDailyMissionTimer = false;
        _DailyMissionCompletedStatObject.SetActive(false);
        int noOfMissions = ChapterDBManager.Instance.getNoofMissionsInAMissionType(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);        
        // Regular missions show their position within the type, e.g. currentMission 2 of 5
        // missions gives "3/5". Daily missions and single-mission types show "1/1".
        if (noOfMissions > 1 && !mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            _MissonNumberText.text = ((ChapterDBManager.Instance.currentMission + 1) + "/" + ChapterDBManager.Instance.getNoofMissionsInAMissionType(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex));
        }
        else {
            _MissonNumberText.text = "1/1";
        }

        _MissonTitleText.text = ChapterDBManager.Instance.getMissionTitleInChapter(ChapterDBManager.Instance.currentChapter,
                                                                                    ChapterDBManager.Instance.currentMissionIndex,
                                                                                    ChapterDBManager.Instance.currentMission).ToString();
        _EnergyNumberText.text = ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter,
                                                                            ChapterDBManager.Instance.currentMissionIndex,
                                                                            ChapterDBManager.Instance.currentMission).ToString();
        _MissionDescText.text = ChapterDBManager.Instance.getMissionObjectiveInChapter(ChapterDBManager.Instance.currentChapter,
                                                                                        ChapterDBManager.Instance.currentMissionIndex,
                                                                                        ChapterDBManager.Instance.currentMission).ToString();
        _MissionCoinText.text = ChapterDBManager.Instance.getMissionCoin(ChapterDBManager.Instance.currentChapter,
                                                                            ChapterDBManager.Instance.currentMissionIndex,
                                                                            ChapterDBManager.Instance.currentMission).ToString();

        // Daily missions show their full XP; other missions go through GetCalculatedXP, which may
        // reduce it for replays.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            _MissionXPText.text = ChapterDBManager.Instance.getMissionXP(ChapterDBManager.Instance.currentChapter,
                                                                    ChapterDBManager.Instance.currentMissionIndex,
                                                                    ChapterDBManager.Instance.currentMission).ToString() + "XP";
        }
        else {
            _MissionXPText.text = GetCalculatedXP().ToString() + "XP";
        }

        

        // The requirement slots are told whether a daily mission is selected.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            _MissionSelectionRequiredRef.UpdateRequiredSlot(true);
        }
        else {
            _MissionSelectionRequiredRef.UpdateRequiredSlot(false);
        }    
    }

    
    // New Button Press Logic
    public void OnStatsPreviousButtonClicked()
    {
        // Stepping is blocked for daily missions; the chapter entry moves the mission number
        // otherwise.
        if (!mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].DecrementMissionNumber();
        }
    }

    public void OnStatsNextButtonClicked()
    {
        if (!mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected())
        {
            mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IncrementMissionNumber();
        }
    }

    private bool IsChapterUnlocked()
    {
        // chaptersUnlocked acts as the highest unlocked index. With chaptersUnlocked 2, chapters
        // 0, 1 and 2 pass and 3 fails.
        if (ChapterDBManager.Instance.currentChapter <= ChapterDBManager.Instance.chaptersUnlocked)
        {
            return true;
        }
        return false;
    }

    public void HandleChapterChange(int dir)
    {
		
        // dir is added as given, e.g. -1 for back or +1 for forward.
        ChapterDBManager.Instance.currentChapter += dir;

        // Only an unlocked chapter updates lastPlayedChapter and restores the mission type and
        // number remembered by its entry. A locked chapter keeps the previous mission indices and
        // shows the locked panel.
        if (IsChapterUnlocked())
        {
            ChapterDBManager.Instance.lastPlayedChapter = ChapterDBManager.Instance.currentChapter;
            ChapterDBManager.Instance.currentMissionIndex = mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].GetCurrentMissionIndex();
            ChapterDBManager.Instance.currentMission = mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].GetCurrentMissionNumber();
        }

        UpdateStaticPanel();
    }
    #endregion Static Panel Data

    #region Popup Logic
    public void MissionYellowWarningPopup(int result_)
    {
        // Refreshed here so the event carries the mission as it is now. The local sMissionType
        // hides the field of the same name inside this method.
        missionNo = ChapterDBManager.Instance.currentMission;
        string sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);

        // Result 1 upgrades, 2 or -1 cancels, and 3 starts anyway. All three log "MS PP Upgrade"
        // with isBlocking false.
        if (result_ == 1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Upgrade", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Upgrade" },
            {"isBlocking",false}});

            // The origin flag is set before leaving for the upgrade screen.
            ChapterDBManager.Instance.IsFromMissionSelction = true;
            
            SetExitAnimation(UIScreenState.Upgrade);
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Upgrade", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Cancel" },
              {"isBlocking",false}
            });

            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 3)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Upgrade", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Start_Mission" },
            {"isBlocking",false}});
            LoadGame();
            PopupManager.Instance.HidePopup();
        }
    }
    
    public void MissionRedWarningPopup(int result_)
    {
        missionNo = ChapterDBManager.Instance.currentMission;
        string sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);

        // Result 1 leaves for the upgrade screen and result 3 or -1 cancels, both logged with
        // isBlocking true. There is no start-anyway path here.
        if (result_ == 1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Upgrade", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Upgrade"},
               {"isBlocking",true}
            });
            
            ChapterDBManager.Instance.IsFromMissionSelction = true;
            SetExitAnimation(UIScreenState.Upgrade);
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 3 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Upgrade", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Cancel"},
              {"isBlocking",true}});

            PopupManager.Instance.HidePopup();
        }
    }

    public void MissionPromoteRedWarningPopup(int result_)
    {
        missionNo = ChapterDBManager.Instance.currentMission;
        string sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);

        // Result 2 enters the new-character flow the same way the purchase popup's result 1 does,
        // and result 3 or -1 cancels.
        if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Promote", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Promote" },
               {"isBlocking",true}
            });
            CharDBManager.isNewCharFlow = true;
          CharDBManager.Instance.NewCharRole = CharDBManager.Instance.currentRole;
          CharDBManager.Instance.NewCharSubRole = directToNewChar(CharDBManager.Instance.NewCharRole);

            CharDBManager.Instance.IsFromMissionSelctionForChar = true;
            SetExitAnimation(UIScreenState.RoleScreen);
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 3 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Promote", new Dictionary<string, object>()
            { { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", missionNo },
              { "Action", "Cancel"},
               {"isBlocking",true}
            });
            
            PopupManager.Instance.HidePopup();
        }
    }

    public void MissionRoleWarningPopup(int result_)
    {
        missionNo = ChapterDBManager.Instance.currentMission;
        string sMissionType = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
        // Character and role names are read before mCurrentRoleSelectedTemp is changed below, so
        // both events report the role held before the switch.
        string charName = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, CharDBManager.Instance.currentSubRole);
        string role = CharDBManager.Instance.getRoleName(CharDBManager.Instance.mCurrentRoleSelectedTemp);
        // Result 1 or -1 cancels and only hides the popup.
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Switch Role", new Dictionary<string, object>()
            { { "Switch_Role", role},
              { "MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", ChapterDBManager.Instance.currentMission },
              { "Character_Level", charName },
              { "Action", "Cancel" }});
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            // In FTUE the switch-role tip is cleared and step 3 is logged before the switch.
            if (ChapterDBManager.Instance.ISFTUE())
            {
                MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_SWITCH_ROLE);
                CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>", new Dictionary<string, object>()
            { { "Step", 3}});
            }
            
            // The role the mission requires becomes the temporary role selection handed to the
            // role screen.
            CharDBManager.Roles objective =
                ChapterDBManager.Instance.getCharCondition(ChapterDBManager.Instance.currentChapter,
                                                            ChapterDBManager.Instance.currentMissionIndex,
                                                            ChapterDBManager.Instance.currentMission);
            CharDBManager.Instance.mCurrentRoleSelectedTemp = (int)objective;
            CharDBManager.Instance.IsFromMissionSelctionForChar = true;

            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Switch Role", new Dictionary<string, object>()
            { 
              { "Switch_Role", role },{"MissionType_ChapterName", sMissionType + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter) },
              { "Mission_No", ChapterDBManager.Instance.currentMission },
              { "Character_Level", charName },
              { "Action", "Switch Role"}});

            SetExitAnimation(UIScreenState.RoleScreen);
            PopupManager.Instance.HidePopup();
        }
    }


    #endregion Popup Logic


    #region Download Logic
    protected override StateInfo BackState()
    {
        // Back from this screen leads to the SecondHome state.
        return UIScreenState.SecondHome;
    }

    private void updateDownloadStatus(int chapterNo)
    {
        // chapterNo is passed on, while the mission type and number always come from the current
        // selection.
        updateMissionDownloadStatus(chapterNo,ChapterDBManager.Instance.currentMissionIndex,ChapterDBManager.Instance.currentMission);
    }
        
    private void updateChapterInfoDownloadStatus(int chapterNo)
    {
        string chapterAssetBundleName = MissionDBManager.Instance.getChapterAssetBundleName(chapterNo);
        // Shows the chapter bundle name followed by its download status value.
        ChapterInfoDwnstatus.text = chapterAssetBundleName + " " + ChapterDBManager.Instance.getDownloadStatusString(chapterAssetBundleName);
    }

    private void updateEnvDownloadStatus(int chapterNo)
    {
        string assetBundleName = ChapterDBManager.Instance.getEnvironmentAssetBundleNameInChapter(chapterNo);
        // Shows the environment bundle name followed by its download status value.
        EnvDwnstatus.text = assetBundleName + " " + ChapterDBManager.Instance.getDownloadStatusString(assetBundleName);
    }

    private void updateMeleeDownloadStatus(int chapterNo)
    {
    }

    private void UpdateCombinedProrgess(int chapterNo)
    {
       
    }


    
    private void updateMissionDownloadStatus(int chapterNo, int missionIndex, int mission)
    {
        string assetBundleName = ChapterDBManager.Instance.getMissionAssetBundleNameInChapter(chapterNo,missionIndex,mission);
        
        // The status value is used as a percentage. For example, 37.6 gives a fill of 0.376 and
        // the text "DOWNLOADING 38%".
        _MissionDownloadFiller.fillAmount = (ChapterDBManager.Instance.getDownloadStatusString(assetBundleName))/100f;
        _MisioonDownloadProgress.text = "DOWNLOADING " + ChapterDBManager.Instance.getDownloadStatusString(assetBundleName).ToString("0") + "%";

        // NONE decides once whether to gate the button, DEACTIVE waits for the bundle, and ACTIVE
        // stops all further changes until UpdateStaticPanel resets the state.
        switch (buttonState)
        {
            case ActionButtonState.ACTIVE:
                break;
            case ActionButtonState.DEACTIVE:
                // Above chapter 1, the button returns and the download panel hides once the bundle
                // reports loaded.
                if (ChapterDBManager.Instance.currentChapter > 1 && BundleManager.Instance.IsBundleLoaded(assetBundleName,true))
                {
                    buttonState = ActionButtonState.ACTIVE;
                    actionButtonRef.SetActive(true);
                    _MissionDownloadObject.SetActive(false);
                }
                else if (ChapterDBManager.Instance.currentChapter <= 1)
                {
                    // Chapters 0 and 1 reactivate the button without any bundle check.
                    buttonState = ActionButtonState.ACTIVE;
                    actionButtonRef.SetActive(true);
                }
                break;
            case ActionButtonState.NONE:
				// Above chapter 1 with the bundle not yet loaded, the button is hidden and the
				// download panel is shown. Otherwise the state only advances to DEACTIVE, and the
				// next frame turns it ACTIVE.
				if (ChapterDBManager.Instance.currentChapter > 1 && !BundleManager.Instance.IsBundleLoaded(assetBundleName, true))
                {
                    buttonState = ActionButtonState.DEACTIVE;
                    actionButtonRef.SetActive (false);
                    _MissionDownloadObject.SetActive(true);
                }
                else
                {
                    buttonState = ActionButtonState.DEACTIVE;
                }
                break;
            default:
                break;
        }        
    }

    
    #endregion Download Logic

    // Update is called once per frame
    public override void Update()
	{
		// The base update runs first. The download gate is then evaluated every frame, but only
		// for unlocked chapters.
		base.Update();
        if (IsChapterUnlocked())
        {
            updateDownloadStatus(ChapterDBManager.Instance.currentChapter);
        }

        if (mActivateDailyMissionTimer)
        {
            UpdateDailyMissionText();
        }

    }

    private void UpdateDailyMissionText()
    {
        DateTime currDatetime = TimerManager.Instance.getCurrentDateTime();

        // Shows the time left until midnight of the current day. At 14:20:05 it shows 09:39:54.
        _DailyMissionTimerText.text = (23 - currDatetime.Hour).ToString("00") + ":" + (59 - currDatetime.Minute).ToString("00") + ":" + (59 - currDatetime.Second).ToString("00");
    }

    public void ResultEnergyPopup(int pOption)
    {
        if (pOption == 1)
        {
            // Buying needs at least mDimond premium currency.
            if (CurrencyManager.Instance.PremiumCurrency >= mDimond)
            {
                CurrencyManager.Instance.decrementPremiumCurrency(mDimond);
                // Diamond usage is added up, saved and passed to the achievement handler before
                // the energy refill.
                AchievementHandler.Instance._UsedDiamonds += mDimond;
                SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS, AchievementHandler.Instance._UsedDiamonds);
                AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
                // A purchase fills energy to its maximum instead of adding mEnergy.
                EnergyManager.Instance.setEnergyVal(EnergyManager.Instance.getMaxEnergy());
                CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Energy", new Dictionary<string, object>() {
                { "Action", "Diamond Purchase" },
                { "Reward", 10 },
                {"XP",XPManager.Instance.CurrentXP},
                {"Level", XPManager.Instance.GetLevelNo()},
                {"Currency_Id","Diamond"},{"Currency_Value",mDimond},{"Account_Balance",CurrencyManager.Instance.PremiumCurrency} });

                PopupManager.Instance.HidePopup();
            }
            else
            {
                // The energy popup is closed before the insufficient-diamonds popup opens, whose
                // answer goes to ResultLessDiamond.
                PopupManager.Instance.HidePopup();
               
                GenericPopup _GenericPopup = PopupManager.Instance.ShowPopup(
                        "PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;

                _GenericPopup.TitleText = "Insufficient Diamonds! " + "\n" + "Do You Want To Purchase?";
            }
        }
        else if (pOption == 2)
        {
            PopupManager.Instance.HidePopup();
            // Without an available rewarded ad, a popup reports that no ads are available; its
            // answer goes to ResultNoInternet.
            if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
            {
                GenericPopup _GenericPopup = PopupManager.Instance.ShowPopup(
                 "PfNointernet", ResultNoInternet, true) as GenericPopup;
                _GenericPopup.BodyText = "No Ads Available In Inventory";
            }
            else
            {
                // Rewarded Ad
                PokktAdapter.Instance.ShowRewardedMSAdAtEnergy();  
                PopupManager.Instance.HidePopup();
            }
           
        }

        else if (pOption == 3 || pOption == -1)
        {
            // Result 3 or -1 logs the cancel with the current balance and closes the popup.
            CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Energy", new Dictionary<string, object>() {
                { "Action", "Cancel" },
                {"XP",XPManager.Instance.CurrentXP},
                {"Level", XPManager.Instance.GetLevelNo()},
                {"Currency_Id","Diamond"},{"Currency_Value",mDimond},{"Account_Balance",CurrencyManager.Instance.PremiumCurrency} });

            PopupManager.Instance.HidePopup();
        }
        
    }

    public void ResultLessDiamond(int result_)
    {
        // Result 1 or -1 declines the purchase and closes the popup.
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds", new Dictionary<string, object>() { { "Action", "NO" } });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds", new Dictionary<string, object>() { { "Action", "YES" } });
            // The diamond flag is set before the internet check. The popup closes, and the screen
            // leaves for Deals unless it is already the current state, only when the check passes.
            IAPAdapter.Instance.isDiamondSelected = true;
            if (IAPAdapter.Instance.CheckInternet())
            {
                if (StateController.Instance.CurrentState != UIScreenState.Deals)
                {
                    StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
                }
                PopupManager.Instance.HidePopup();
            }
        }
    }

    public void sceneDownloadComplete(int chapterNo)
    {
    }

    // Daily Missions

    public bool IsDailyMissionAvailable()
    {
        // With no saved timestamp, the daily mission counts as available.
        if (!PlayerPrefs.HasKey(SavedData.STR_PREF.PREF_DAILY_MISSION.ToString()))
        {
            // First Time User
            return true;
        }
        DateTime currDatetime = TimerManager.Instance.getCurrentDateTime();
        string unixTimeStampString = SavedData.GetData(SavedData.STR_PREF.PREF_DAILY_MISSION);
        // The value is parsed back from the text written by SetDailyMissionTimer, both in the
        // invariant culture, so a change of device language or region doesn't alter it.
        DateTime prevDateTime = System.DateTime.Parse(unixTimeStampString, System.Globalization.CultureInfo.InvariantCulture);

        // Only calendar dates are compared. A mission played at 23:50 makes it available again at
        // 00:10 the next day, a difference of 1 day.
        TimeSpan ts_ = currDatetime.Date - prevDateTime.Date;

        // difference in days.
        int differenceInDays = (int)ts_.TotalDays;

        // Any difference of a day or more makes it available; 0 means it was already played today.
        if (differenceInDays >= 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void SetDailyMissionTimer()
    {
        DateTime currDatetime = TimerManager.Instance.getCurrentDateTime();
        // Stored as invariant-culture text so IsDailyMissionAvailable can parse it back.
        SavedData.StoreData(SavedData.STR_PREF.PREF_DAILY_MISSION, currDatetime.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    #region FTUE

    public void TurnOFFFTUE()
    {
        // Hides the overlay's default objects. It needs the overlay created during FTUE.
        mMissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
    }

    public void ResultNoInternet(int _Options)
    {
        // Only result 1 or -1 closes the popup; any other value leaves it open.
        if (_Options == 1 || _Options == -1) //1 for Play
        {
            PopupManager.Instance.HidePopup();
        }
       
    }

    #endregion

    public void HandleMissionPanelArrow()
    {
        int _CurrChapterNumber = ChapterDBManager.Instance.currentChapter;
        int _CurrMissionType = ChapterDBManager.Instance.currentMissionIndex;
        int _CurrMissionNumber = ChapterDBManager.Instance.currentMission;
        // Highest mission played in this type, which limits how far the next arrow may lead.
        int _MaxMissionNoPlayed = ChapterDBManager.Instance.getMaxMissionPlayed(_CurrChapterNumber, _CurrMissionType);
        int _MaxMissionNoInMissionType = ChapterDBManager.Instance.getNoofMissionsInAMissionType(_CurrChapterNumber, _CurrMissionType);

        // Daily missions and single-mission types show no arrows.
        if (mMissionChapterRefList[ChapterDBManager.Instance.currentChapter].IsDailyMissionselected() || _MaxMissionNoInMissionType == 1)
        {
            _PreviousButtonMissionPanel.gameObject.SetActive(false);
            _NextButtonMissionPanel.gameObject.SetActive(false);
            return;

        }

        // The checks below run in order and a later match overrides an earlier one. With 5
        // missions and nothing played past mission 0, this check enables next, but the third check
        // then makes it non-interactable.
        if (_CurrMissionNumber == 0)
        {
            _PreviousButtonMissionPanel.gameObject.SetActive(false);
            _NextButtonMissionPanel.gameObject.SetActive(true);
            _NextButtonMissionPanel.interactable = true;
        }

        // On the last mission of the type, only previous is shown.
        if (_CurrMissionNumber == _MaxMissionNoInMissionType - 1)
        {
            _PreviousButtonMissionPanel.gameObject.SetActive(true);
            _PreviousButtonMissionPanel.interactable = true;
            _NextButtonMissionPanel.gameObject.SetActive(false);
        }


        // On the highest mission played that is not the last one, next stays visible but can't be
        // pressed. With 5 missions, max played 2 and current 2, previous is usable and next is
        // greyed out.
        if (_CurrMissionNumber == _MaxMissionNoPlayed && _CurrMissionNumber != _MaxMissionNoInMissionType - 1)
        {
            _PreviousButtonMissionPanel.gameObject.SetActive(true);
            _PreviousButtonMissionPanel.interactable = true;
            _NextButtonMissionPanel.gameObject.SetActive(true);
            _NextButtonMissionPanel.interactable = false;
        }

        // Between the first mission and the highest played, both arrows work.
        if (_CurrMissionNumber != 0 && _CurrMissionNumber < _MaxMissionNoPlayed)
        {
            _PreviousButtonMissionPanel.gameObject.SetActive(true);
            _PreviousButtonMissionPanel.interactable = true;
            _NextButtonMissionPanel.gameObject.SetActive(true);
            _NextButtonMissionPanel.interactable = true;
        }
    }

    private int GetCalculatedXP()
    {
        int _MissionXP = ChapterDBManager.Instance.getMissionXP(ChapterDBManager.Instance.currentChapter,
                                                                    ChapterDBManager.Instance.currentMissionIndex,
                                                                    ChapterDBManager.Instance.currentMission);

        // Replays of missions below the highest played earn a share of the XP. The highest played
        // mission earns its full value.
        int _MaxMissionNoPlayed = ChapterDBManager.Instance.getMaxMissionPlayed(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
        //-- If it is not max mission then percentage of xp
        //-- else just send collected value
        if (ChapterDBManager.Instance.currentMission != _MaxMissionNoPlayed)
        {
            //-- Calculate XP to return values on the basis of percentage
            _MissionXP = GetPercentageScore(_MissionXP, 10);
        }
        
        return _MissionXP;
    }

    /// <summary>
    /// Takes a percentage and rounds up. 10 percent of 45 is 4.5, which becomes 5, and any positive
    /// score gives at least 1.
    /// </summary>
    private int GetPercentageScore(int mainScore_, int percentage_)
    {
        //-- Percentage of score
        float _IncrementsInFloat = (percentage_ / 100f) * mainScore_;
        
        //-- Returns rounded off to next number
        return Mathf.CeilToInt(_IncrementsInFloat);
    }
}
