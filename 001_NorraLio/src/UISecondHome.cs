/*
 * Runs the secondary home screen. On Start it restores the role saved for target practice, bumps a
 * persistent visit counter, then picks at most one of three popups in priority order: a
 * coin/diamond sale once per calendar day, a new-character promotion, or a random bonus power-up
 * gift. The isSale flag, set when the sale popup opens, blocks the promotion and gift branches for
 * that visit; cancelling the sale popup runs the promotion check through QuitPopUpAction instead.
 * Every navigation goes through SetExitAnimation, and button interactivity is toggled while
 * character data downloads.
 */
using DG.Tweening;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISecondHome : UIScreen
{
    private Animator mAnimator;
    [SerializeField]
    private GameObject _ExtraCanvas3DObjectPrefab;
    [SerializeField]
    private GameObject _ClickHereFTUEObject;
    /// <summary>
    /// Scene-root instance of the prefab created in Start; SetExitAnimation destroys it through
    /// Destroy3DObject on every exit.
    /// </summary>
    private GameObject mExtraCanvas3DObjectReference;

    public GameObject loadingCircle;
    public GameObject statsPanelRef;

    /// <summary>
    /// Static so the popup result handler can tell which of the four gifts (1 to 4) was offered; it
    /// keeps its value across instances of this screen.
    /// </summary>
    public static int RandPowerGiftPopup = 0;
    int RandPowerGift;

    private DateTime currentDate;
    /// <summary>
    /// Whole calendar days since the stored sale timestamp; stays 0 during the first-time flow or
    /// when no timestamp exists, and then the daily sale branch is skipped.
    /// </summary>
    private int dayDifference;
    /// <summary>
    /// Set only by CallSalePopUp when the sale popup opens; the promotion and gift branches check
    /// it so that only one popup opens per visit.
    /// </summary>
    private bool isSale = false;
    /// <summary>
    /// Read from saved data in Start; stays 0 until the matching promotion is accepted.
    /// </summary>
    int firstcharPromo;
    int secondcharPromo;
    /// <summary>
    /// Set to 1 or 2 before the promotion popup opens, so NewCharPromotionPopUpAction knows which
    /// offer was answered.
    /// </summary>
    int promoteChar;
    /// <summary>
    /// Static, so the upgrade-click count carries across visits to this screen within a session.
    /// </summary>
    static int Count = 0;

    [SerializeField]
    private Button _StartButtonObject;
    [SerializeField]
    private Button _UpgradeButtonObject;
    [SerializeField]
    private Button _RoleSelectionButtonObject;
    void Start()
    {
        // Coming back from target practice: SetExitAnimation swapped in a fixed role, so the saved
        // role and subrole are put back and the flag is cleared.
        if (ChapterDBManager.Instance.IsTargetPracticePlay)
        {
            ChapterDBManager.Instance.IsTargetPracticePlay = false;
            CharDBManager.Instance.currentRole = ChapterDBManager.Instance.PreviousRole;
            CharDBManager.Instance.currentSubRole = ChapterDBManager.Instance.PreviousSubRole;
        }
        CommonAnalyticAdapter.Instance.LogEventWithParams("SH SC Second Home", null);
        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();
        Instantiate3DObject();

        //TO  show character promopopup

         firstcharPromo = SavedData.GetData(SavedData.INT_PREF.PREF_FIRST_CHAR_PROMO);
         secondcharPromo = SavedData.GetData(SavedData.INT_PREF.PREF_SECOND_CHAR_PROMO);

         isSale = false;

        // Counts visits to this screen; the gift branch below compares the value after this
        // increment.
        SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) + 1));
        Debug.Log(" PREF_BONUSPOWER_GIFT issssssssssssssssssssssssssssss " + SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT));

        // The first-time flow reads no date, so dayDifference stays 0 and the daily sale branch is
        // skipped.
        if (ChapterDBManager.Instance.ISFTUE())
        {
            HandleFTUE();
        }
        else
        {
            currentDate = TimerManager.Instance.getCurrentDateTime();
            // With no timestamp, the sale popup is tried at once. A timestamp is only stored if a
            // sale item exists, so with no sale item it is tried again on the next visit.
            if (PlayerPrefs.GetString("SalePPTimeStamp") != string.Empty)
            {
                string _dateTime = PlayerPrefs.GetString("SalePPTimeStamp");
                long tempDate = Convert.ToInt64(_dateTime);
                DateTime oldDate = DateTime.FromBinary(tempDate);

                // Truncating the OLE Automation date gives a day number, so the difference counts
                // calendar-day changes, not elapsed hours: 23:50 followed by 00:10 the next day
                // gives 1, while 00:10 to 23:50 on the same day gives 0.
                int newDay = (int)currentDate.ToOADate();
                int oldDay = (int)oldDate.ToOADate();
                dayDifference = newDay - oldDay;
                Debug.Log(oldDay + " newDaynewDaynewDay " + newDay);
            }
            else
            {
                SalePopup();
            }
        }

        if (dayDifference != 0)
        {
            // to show IAP sale popup 1st time the game is launched and then or again every 24 hrs
            Debug.Log("CONDITION 11111111111111");
            SalePopup();
            Debug.Log("sale 111"+isSale);
            // The timestamp is stored even when SalePopup found no sale item, so the next daily
            // try waits for another day change.
            OldTime();
        }
        else if (firstcharPromo == 0 || secondcharPromo == 0)
        {
            Debug.Log("CONDITION 2222222222222");
            Debug.Log("sale 222" + isSale);
            // Skipped when the sale popup opened earlier in this Start (the first-launch case),
            // because QuitPopUpAction runs the promotion check when that popup is cancelled.
            if (!isSale)
            {
             promoteWhichCharacter();
            }
        }
        else if (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) == 1 || SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) > 10)
        {
            // Bonus powerup gift on 10, 20, 30, 40....so on
            Debug.Log("sale 333" + isSale);
            // After the reset to 1, the count reaches 2, 3 and so on up to 11, so the gift next
            // fires on the tenth visit after this one.
            if (!isSale)
            {
                Debug.Log("CONDITION 3333333333333");
                SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, 1);
                BonusPowerGift();
            }
        }

    }

    /// <summary>
    /// Offers the first character if it is unseen, role 1 has more than one subrole and the best
    /// mission played for (0, 0) equals 4; otherwise it offers the second under the matching
    /// checks; otherwise it falls back to the bonus gift.
    /// </summary>
    void promoteWhichCharacter()
    {
        if (firstcharPromo == 0 && CharDBManager.Instance.getNoOfSubRoles(1) > 1 && ChapterDBManager.Instance.getMaxMissionPlayed(0, 0) == 4)
        {
            promoteChar = 1;
            PromoteCharPopup popup = PopupManager.Instance.ShowPopup("PfPopupPromoteNewChar", NewCharPromotionPopUpAction, true) as PromoteCharPopup;
            popup.setPromoChar(promoteChar);
        }
        else if (secondcharPromo == 0 && CharDBManager.Instance.getNoOfSubRoles(0) > 1 && ChapterDBManager.Instance.getMaxMissionPlayed(0, 2) == 4)
        {
            promoteChar = 2;
            PromoteCharPopup popup = PopupManager.Instance.ShowPopup("PfPopupPromoteNewChar", NewCharPromotionPopUpAction, true) as PromoteCharPopup;
            popup.setPromoChar(promoteChar);
        }
        else if (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) == 0 || SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) >= 10)
        {
            // The counter is zeroed before the gift and set to 1 after it, so the gift branch in
            // Start restarts its count from 1.
            SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, 0);
            BonusPowerGift();
            SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) + 1));
        }
    }

    /// <summary>
    /// Handles the promotion popup result: -1 closes the popup; 2 accepts and leaves for the role
    /// screen with the promoted role and subrole preset; 1 declines and may fall through to the
    /// bonus gift.
    /// </summary>
    public void NewCharPromotionPopUpAction(int result)
    {
        Debug.Log(" result----- " + result);
    
        if (result == -1)
        {
            //close the popup and start the main home screen //
            PopupManager.Instance.HidePopup();
         
        }
        else if (result == 2)
        {
            //open the current character selection screen //
            if (promoteChar == 1)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Character Sale", new Dictionary<string, object> {
                          { "RoleName", "Chulbul Pandey" },
                          { "Action", "Let's Do It" },
                });
                // Only acceptance stores the promo flag; declining leaves it at 0, so the same
                // offer stays eligible on later visits.
                SavedData.StoreData(SavedData.INT_PREF.PREF_FIRST_CHAR_PROMO, 1);
                CharDBManager.isNewCharFlow = true;
                CharDBManager.Instance.NewCharRole = 1;
                CharDBManager.Instance.NewCharSubRole = 1;
            }
            else if (promoteChar == 2)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Character Sale", new Dictionary<string, object> {
                          { "RoleName", "Tiger" },
                          { "Action", "Let's Do It" },
                });
                SavedData.StoreData(SavedData.INT_PREF.PREF_SECOND_CHAR_PROMO, 1);
                CharDBManager.isNewCharFlow = true;
                CharDBManager.Instance.NewCharRole = 0;
                CharDBManager.Instance.NewCharSubRole = 1;
            }
            CharDBManager.Instance.IsFromPromoForChar = true;
            SetExitAnimation(UIScreenState.RoleScreen);
            PopupManager.Instance.HidePopup();
        }
        else if (result == 1)
        {
            if (promoteChar == 1)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Character Sale", new Dictionary<string, object> {
                          { "RoleName", "Chulbul Pandey" },
                          { "Action", "No Thanks" },
                });
            }
            else if (promoteChar == 2)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Character Sale", new Dictionary<string, object> {
                          { "RoleName", "Tiger" },
                          { "Action", "No Thanks" },
                });
            }
           
            PopupManager.Instance.HidePopup();
            if (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) == 0 || SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) >= 10)
            {
                SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, 0);
                BonusPowerGift();
                SavedData.StoreData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT, (SavedData.GetData(SavedData.INT_PREF.PREF_BONUSPOWER_GIFT) + 1));
            }
        }

    }

    /// <summary>
    /// Leaves only the start button usable in the first-time flow and shows the click-here hint.
    /// The target button is found by the child name Target_Button; Transform.Find returns null if
    /// that child is renamed, and the call would then throw here.
    /// </summary>
    void HandleFTUE()
    {
        _UpgradeButtonObject.interactable = false;
        _RoleSelectionButtonObject.interactable = false;
        _ClickHereFTUEObject.SetActive(true);
        transform.Find("Target_Button").GetComponentInChildren<Button>().interactable = false;
    }

    public void OnPlayButtonClicked()
    {
        SetExitAnimation(UIScreenState.MissionSelection);
    }

    public void OnCareerButtonClicked()
    {
        SetExitAnimation(UIScreenState.CareerSelection);
    }

    public void OnUpgradeButtonClicked()
    {
        // Every third upgrade click (3, 6, 9, ...) shows an ad before the screen exits, counting
        // across visits because Count is static.
        Count++;
        if (Count % 3 == 0)
        {
            HeyZapAdapter.Instance.ShowHeyZap();
        }
        SetExitAnimation(UIScreenState.Upgrade);
    }

    public void OnDealButtonClicked()
    {
       // Without internet the click does nothing and the screen stays.
       if (IAPAdapter.Instance.CheckInternet())
        { 
         SetExitAnimation(UIScreenState.Deals);
        }
    }
    public override void SetEnterAnimation()
    {
        // Fires two triggers: the configured enter animation type and the base class's enter
        // trigger.
        mAnimator.SetTrigger(_EnterAnimationType.ToString());
        mAnimator.SetTrigger(mTriggerEnter);
    }

    public void OnTargetButtonClicked()
    {
        // The flag must be set before SetExitAnimation, which reads it to choose the
        // target-practice branch; Start clears it on the next visit.
        ChapterDBManager.Instance.IsTargetPracticePlay = true;        
        SetExitAnimation(UIScreenState.Loading);
    }

    /// <summary>
    /// Every exit from this screen runs through here. It hides the first-time hint, destroys the 3D
    /// object, caches the requested state and fires both exit triggers.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
        if (ChapterDBManager.Instance.IsTargetPracticePlay)
        {
            // The current role and subrole are saved for Start to restore; then role 2, subrole 0
            // is forced and the hero manager is reinitialised with it.
            ChapterDBManager.Instance.PreviousRole = CharDBManager.Instance.currentRole;
            ChapterDBManager.Instance.PreviousSubRole = CharDBManager.Instance.currentSubRole;
            CharDBManager.Instance.currentRole = 2; //Third Role
            CharDBManager.Instance.currentSubRole = 0; // zeroth subRole
            GameHeroManager.Instance.initGameHeroManager(2, CharDBManager.Instance.currentSubRole);

            ChapterDBManager.Instance.IsTargetPracticePlay = true;
            SoundManager.Instance.StopAllAudio();
            if (ChapterDBManager.Instance.ISFTUE())
            {
                _ClickHereFTUEObject.SetActive(false);
            }
            Destroy3DObject();
            StateController.Instance.CachedState = state_;
            // The requested state (Loading, from the target button) is cached, while the next
            // scene state is set to target practice.
            StateController.Instance.NextSceneState = UIScreenState.TargetPractice;
            mAnimator.SetTrigger(_ExitAnimationType.ToString());
            mAnimator.SetTrigger(mTriggerExit);
        }
        else
        {
            if (ChapterDBManager.Instance.ISFTUE())
            {
                _ClickHereFTUEObject.SetActive(false);
            }
            Destroy3DObject();
            StateController.Instance.CachedState = state_;
            mAnimator.SetTrigger(_ExitAnimationType.ToString());
            mAnimator.SetTrigger(mTriggerExit);
        }
    }

    private void Instantiate3DObject()
    {
        // Instantiated without a parent, at the prefab's own position and rotation, so it sits at
        // the scene root and is not removed with this screen.
        mExtraCanvas3DObjectReference = Instantiate(_ExtraCanvas3DObjectPrefab, _ExtraCanvas3DObjectPrefab.transform.position, _ExtraCanvas3DObjectPrefab.transform.rotation) as GameObject;
    }

    private void Destroy3DObject()
    {
        // The hero is returned to its original parent before the object is destroyed.
        GameHeroManager.Instance.GetBackToOriginalParent(false);
        Destroy(mExtraCanvas3DObjectReference);
    }


    protected override NorraLio.GameStateMachine.StateInfo BackState()
    {
        return UIScreenState.MainHome;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // OnDisable removes the same handler, so a disabled screen receives no download events.
        CharDBManager.charDownloadEventReceiver += charDownloadCompleteForSecondHome;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CharDBManager.charDownloadEventReceiver -= charDownloadCompleteForSecondHome;
    }

    /// <summary>
    /// Puts the screen into a loading state: the stats are hidden, the spinner is shown and the
    /// three main buttons stay disabled until charDbDownloaded.
    /// </summary>
    public void charDbCalled()
    {
        statsPanelRef.SetActive(false);

        loadingCircle.SetActive(true);
        EnableStartButton(false);
        EnableUpgradeButton(false);
        EnableRoleSelectionButton(false);
    }

    public void charDbDownloaded()
    {
        // The stats panel is restored only for the first character, but the spinner is hidden and
        // the buttons are re-enabled in every case.
        if (CharDBManager.Instance.isFirstChar())
        {
            statsPanelRef.SetActive(true);
            statsPanelRef.GetComponent<StatsScreenHandler>().UpdateStatsPanel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        }
            loadingCircle.SetActive(false);
            EnableStartButton(true);
            EnableUpgradeButton(true);
            EnableRoleSelectionButton(true);
    }

    /// <summary>
    /// The role and subRole arguments are not used; the panel shows the current role and subrole.
    /// </summary>
    public void charDownloadCompleteForSecondHome(int role, int subRole)
    {
        statsPanelRef.SetActive(true);
        statsPanelRef.GetComponent<StatsScreenHandler>().UpdateStatsPanel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
    }

    void EnableStartButton(bool enable_)
    {
        _StartButtonObject.interactable = enable_;
    }
    void EnableUpgradeButton(bool enable_)
    {
        _UpgradeButtonObject.interactable = enable_;
    }
    void EnableRoleSelectionButton(bool enable_)
    {
        _RoleSelectionButtonObject.interactable = enable_;
    }

    void BonusPowerGift()
    {
        // Integer Random.Range excludes the upper bound, so the value is 1 to 4 and exactly one of
        // the four branches runs.
        RandPowerGiftPopup = UnityEngine.Random.Range(1, 5);
        if (RandPowerGiftPopup == 1)
        {
            BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
            popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Pricision);
            popup.BonusGift(1);
        }
        else if (RandPowerGiftPopup == 2)
        {
            BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
            popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Target);
            popup.BonusGift(1);
        }
        else if (RandPowerGiftPopup == 3)
        {
            BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
            popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Reload);
            popup.BonusGift(1);
        }
        else if (RandPowerGiftPopup == 4)
        {
            BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
            popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.SlowTime);
            popup.BonusGift(1);
        }
    }
    /// <summary>
    /// Option 1 means watching a video: if no ad is available, a no-ads popup replaces this one;
    /// otherwise the rewarded ad is shown. Options 2 and -1 log a cancel that names the gift chosen
    /// in BonusPowerGift.
    /// </summary>
    public void ResultBonusPowerGiftPopup(int pOption)
    {
        if (pOption == 1)
        {
            PopupManager.Instance.HidePopup();

            if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
            {
                GenericPopup popup = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
                popup.BodyText = "No Ads Available In Inventory";
            }
            else
            {
                PokktAdapter.Instance.ShowRewardedAd();
                PopupManager.Instance.HidePopup();
            }
        }
        else if (pOption == 2 || pOption == -1)
        {
            if (RandPowerGiftPopup == 1)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> {
                          { "Pop_Up", "PowerUp" },
                          { "Action", "Watch video cancel" },
                          { "Reward", "Precision" },
                          { "Amount", 1 },
                });
            }
            if (RandPowerGiftPopup == 2)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> {
                          { "Pop_Up", "PowerUp" },
                          { "Action", "Watch video cancel" },
                          { "Reward", "Target" },
                          { "Amount", 1 },
                });
            }
            if (RandPowerGiftPopup == 3)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> {
                          { "Pop_Up", "PowerUp" },
                          { "Action", "Watch video cancel" },
                          { "Reward", "Reload" },
                          { "Amount", 1 },
                });
            }
            if (RandPowerGiftPopup == 4)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> {
                          { "Pop_Up", "PowerUp" },
                          { "Action", "Watch video cancel" },
                          { "Reward", "Slowtime" },
                          { "Amount", 1 },
                });
            }
            PopupManager.Instance.HidePopup();
        }
    }

    public void ResultNoInternet(int _Options)
    {
        if (_Options == 1 || _Options == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }
    /// <summary>
    /// Scans the sale list for entries containing SALE (case-sensitive). A match at index 0 to 5
    /// marks coins and one at 6 to 11 marks diamonds; later indices are ignored. For example, a
    /// match at index 7 sets mIsDiamond.
    /// </summary>
    void SalePopup()
    {
      
        string pattern = "SALE";
        for (int i = 0; i < IAPAdapter.Instance._SaleList.Count; i++)
        {
            if (IAPAdapter.Instance._SaleList[i].Contains(pattern))
            {
                if (i <= 5)
                {
                    mIsCoin = true;
                }
                else if (i > 5 && i <= 11)
                {
                    mIsDiamond = true;
                }
            }
        }
        CallSalePopUp();
    }
    /// <summary>
    /// Set by SalePopup and not cleared there; a buy clears only the flag it consumes, with
    /// diamonds taking precedence.
    /// </summary>
    bool mIsCoin, mIsDiamond;

    /// <summary>
    /// Sale popup result: 1 or -1 cancels and runs the promotion check that Start skipped; 2 marks
    /// coins or diamonds as selected on the purchase adapter and goes to deals, subject to the
    /// internet check.
    /// </summary>
    public void QuitPopUpAction(int result_)
    {
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP IAP Sale", new Dictionary<string, object> {
                          { "Action", "CANCEL" },
                });
            PopupManager.Instance.HidePopup();
            if (firstcharPromo == 0 || secondcharPromo == 0)
            {
                promoteWhichCharacter();
            }
        }
        else if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP IAP Sale", new Dictionary<string, object> {
                          { "Action", "BUY NOW" },
                });
            PopupManager.Instance.HidePopup();
            if (mIsDiamond)
            {
                mIsDiamond = false;
                IAPAdapter.Instance.isDiamondSelected = true;
            }
            else if (mIsCoin)
            {
                mIsCoin = false;
                IAPAdapter.Instance.isCoinSelected = true;
            }
            OnDealButtonClicked();
        }
    }
    void OldTime()
    {
        // Stored as DateTime.ToBinary text, so Start can read it back with Convert.ToInt64 and
        // DateTime.FromBinary.
        PlayerPrefs.SetString("SalePPTimeStamp", TimerManager.Instance.getCurrentDateTime().ToBinary().ToString());
    }

    void CallSalePopUp()
    {
        // Shows only when SalePopup found a sale item. Setting isSale and the timestamp here stops
        // Start's later branches and restarts the daily wait.
        if (mIsCoin || mIsDiamond)
        {


            isSale = true;

            OldTime();
            GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupQuit", QuitPopUpAction, true) as GenericPopup;
            popup.TitleText = "Amazing discount on Coins and Diamonds! \n Limited Period Offer Only!";
            popup.BtnText1 = "CANCEL";
            popup.BtnText2 = "BUY NOW";
        }
    }

}
