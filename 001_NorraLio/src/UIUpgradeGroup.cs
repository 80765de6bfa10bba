/*
 * Drives the upgrade purchase panel for one upgrade item of the current character role and
 * sub-role. ShowBuyUI is the entry point: it refreshes the level board, uses GetGroupIndex to pick
 * one of four child panels (handled as the normal, timer, equip and maxed-out groups) and fills
 * that panel's text from CharUpgradeManager. The buy buttons open confirm or insufficient-funds
 * popups. Their callbacks deduct currency, log analytics, and either start an upgrade timer or
 * apply the upgrade at once through HandleSuccessFullPurchase. mCurrupgradeItemIndex, mTimerId and
 * mTimerVal are set by ShowBuyUI and GetGroupIndex, so ShowBuyUI must run before any button or
 * popup callback, and Update polls the timer every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using NorraLio.Popup;
using NorraLio.GameStateMachine;

/// <summary>
/// Its direct children are the group panels, in the order GetGroupIndex numbers them: child 0
/// normal buy, 1 timer running, 2 equip, 3 maxed out.
/// </summary>
public class UIUpgradeGroup : MonoBehaviour {

	/// <summary>
	/// Kept hidden until ShowBuyUI runs; ShowBoard writes "Level N" into the first Text found under
	/// it.
	/// </summary>
	[SerializeField] private GameObject 	_UpgradeLevelBoard;
	/// <summary>
	/// Parent upgrade screen, used for the tutorial hooks, the stat slot and stat display refresh,
	/// and the 3D model refresh after an upgrade is applied.
	/// </summary>
	[SerializeField] private UIUpgrade 		_UIUpgradeRef;
	[SerializeField] private Text 			_CoinAmount;
	[SerializeField] private Text 			_CoinTime;
	[SerializeField] private Text 		    _DiamondAmount;
	[SerializeField] private Text 		    _DiamondTime;
	/// <summary>
	/// Written every frame by Update while the current level's timer is in state 0.
	/// </summary>
	[SerializeField] private Text 		    _TimerText;
	/// <summary>
	/// Shows the arrival timer cost, which OnTimerButtonClicked charges in diamonds, not coins.
	/// </summary>
	[SerializeField] private Text		    _TimerCoinAmtText;	
				    private GameObject      mEquipButton ;
	[SerializeField] private Text           _EquipUiLevelNoText;
	


    /// <summary>
    /// Set only by ShowBuyUI; every CharUpgradeManager, TimerManager and save lookup in this class
    /// uses it together with the current role and sub-role.
    /// </summary>
    private int    							mCurrupgradeItemIndex;
    /// <summary>
    /// Filled once in LoadData; a panel's position in this list is its group index.
    /// </summary>
    private List<GameObject> 				mGroupObjectList = new List<GameObject>();
    /// <summary>
    /// Stays -1 until the first ShowBuyUI. Update compares it with 2 so that a finished timer
    /// triggers ShowBuyUI once rather than every frame.
    /// </summary>
    private	int								mCurrGroupIndex = -1;
	/// <summary>
	/// Built in GetGroupIndex from role, sub-role, item and level, so every upgrade level has its
	/// own timer id.
	/// </summary>
	private string							mTimerId;
	/// <summary>
	/// Timer length for the current level. A value of 0 or less means the level has no timer and is
	/// bought instantly. The maxed-out path in GetGroupIndex returns before this field and mTimerId
	/// are set, so both keep their values from the last non-maxed call.
	/// </summary>
	private int 							mTimerVal;
	/// <summary>
	/// True while the diamond skip popup from OnTimerButtonClicked is open, so Update can close it
	/// if the timer finishes first.
	/// </summary>
	private bool 							mIsTimerAvoidPopUpShown = false;
	
	/// <summary>
	/// Public, so Unity serializes it and the Inspector sets its starting value. It blocks
	/// GetGroupIndex from calling setTimerObj again until OnEquipButtonClicked clears it.
	/// </summary>
	public bool 							callOnce;
	
	void Awake () {
		// The group list must be filled before ShowBuyUI indexes it.
		LoadData ();
	
	}
	
	#region LOADING
	private void LoadData () {
		_UpgradeLevelBoard.SetActive (false);

		// Only direct children are collected, in hierarchy order; grandchildren are ignored.
		for(int i=0;i<this.transform.childCount;i++)
		{
			mGroupObjectList.Add(this.transform.GetChild(i).gameObject);
		}

	}
	
    #endregion

	#region UI_MGMT
	public void ShowBuyUI (int _TypeOfUpgradeIndex) {
		// Stored first because ShowBoard, GetGroupIndex and every later callback read the field,
		// not the parameter.
		mCurrupgradeItemIndex = _TypeOfUpgradeIndex;
		ShowBoard();	
		// GetGroupIndex also sets mTimerId and mTimerVal, and may register the timer, before the
		// handlers below read them.
		mCurrGroupIndex = GetGroupIndex();
		// Exactly one panel is active afterwards. If the list has fewer children than the chosen
		// index, all panels are hidden, but the matching handler below still fills its text
		// fields.
		for (int i = 0; i < mGroupObjectList.Count; i++)
		{
			if(i == mCurrGroupIndex)
				mGroupObjectList[i].SetActive(true);
			else
				mGroupObjectList[i].SetActive(false);
		}
		if(mCurrGroupIndex == 0)
		{
			HandleNormalGroup(mCurrupgradeItemIndex);
		}	
		else if(mCurrGroupIndex == 1)
		{
			HandleTimerGroup();
		}
		else if(mCurrGroupIndex == 2)
		{
			HandleEquipGroup();
		}
		else if(mCurrGroupIndex == 3)
		{
			HandleMaxedOutGroup();
		}

	}
	
	private void HandleNormalGroup(int _TypeOfUpgradeIndex)
	{
		// Coin and diamond prices come back as strings for the current level and are shown as they
		// are.
		int currUpgradlevel 	= 	CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
																					CharDBManager.Instance.currentSubRole,
																					_TypeOfUpgradeIndex);

		_CoinAmount.text =			CharUpgradeManager.Instance.getUpgradeCostInCoins(CharDBManager.Instance.currentRole,
																					  CharDBManager.Instance.currentSubRole,
																					  _TypeOfUpgradeIndex,
																					  currUpgradlevel);									

		// Uses the mTimerVal that GetGroupIndex just set; with no timer (0) it shows "0:00M".
		_CoinTime.text   =			GetTimeInMinute (mTimerVal);

								
		_DiamondAmount.text = 		CharUpgradeManager.Instance.getUpgradeCostInGold(CharDBManager.Instance.currentRole,
																					 CharDBManager.Instance.currentSubRole,
																					 _TypeOfUpgradeIndex,
																				  	 currUpgradlevel);
	
		// The diamond path applies the upgrade at once, so its time is always shown as zero.
		_DiamondTime.text	=		"0:00M";

	}
    public void OnCoinButtonClicked()
    {
        // Level and price are read again on the click rather than cached, so they match the save
        // state at that moment. int.Parse throws if the cost string is not a plain integer.
        int currLevel = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
                                                                        CharDBManager.Instance.currentSubRole,
                                                                        mCurrupgradeItemIndex);
        int currCost = int.Parse(CharUpgradeManager.Instance.getUpgradeCostInCoins(CharDBManager.Instance.currentRole,
                                                                      CharDBManager.Instance.currentSubRole,
                                                                      mCurrupgradeItemIndex,
                                                                      currLevel));
        // A price equal to the balance is allowed (see IsEnoughCoin).
        if (IsEnoughCoin(currCost))
        {
			// PopupResultCoinButton receives the player's answer; the deduction happens there, not
			// here.
			ConfirmActionPopup confirmActionRef_ = PopupManager.Instance.ShowPopup("PfConfirmAction", PopupResultCoinButton, true) as ConfirmActionPopup;
			confirmActionRef_.SetCurrency(ConfirmActionPopup.EnumCurrency.Coin);
			confirmActionRef_.PowerText = CharUpgradeManager.Instance.getUpgradeName(CharDBManager.Instance.currentRole,
											                                			CharDBManager.Instance.currentSubRole,
											                               				mCurrupgradeItemIndex,
											                              				currLevel);
			confirmActionRef_.CurrencyNo(currCost);
			// During the tutorial, the tutorial step is reported complete as soon as the confirm
			// popup opens, before the player answers.
			if(ChapterDBManager.Instance.ISFTUE())
			{
				_UIUpgradeRef.FTUEUpgradeObjRef.GetComponent<FTUEUpgrade>().OnActionComplete();
			}
			
        }
        else
        {
			// The callback ResultLessCoin uses different answer codes from the confirm popup: 2
			// means yes and 1 means no.
			GenericPopup genericInsufficientCoinRef_ = PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessCoin, true) as GenericPopup;
			genericInsufficientCoinRef_.TitleText = "Insufficient Coins! \n  Do You Want To Purchase?";
        }
    }

	public void OnDiamondButtonClicked()
	{
		// Diamond purchases are ignored while the tutorial runs.
		if(ChapterDBManager.Instance.ISFTUE())
		{
			return ;
		}
		
		int currLevel = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole, 
		                                                                        CharDBManager.Instance.currentSubRole,
		                                                                  mCurrupgradeItemIndex);
		int currCost = int.Parse(CharUpgradeManager.Instance.getUpgradeCostInGold(CharDBManager.Instance.currentRole,
		                                                                          CharDBManager.Instance.currentSubRole,
		                                                                          mCurrupgradeItemIndex,
		                                                                          currLevel));

		// A diamond price of 0 means the level offers no diamond purchase, so the button does
		// nothing.
		if(currCost == 0)
			return;

		if(IsEnoughDiamond(currCost))
		{
			ConfirmActionPopup confirmActionRef_ = PopupManager.Instance.ShowPopup("PfConfirmAction", PopupResultDiamondButton, true) as ConfirmActionPopup;
			confirmActionRef_.SetCurrency(ConfirmActionPopup.EnumCurrency.Dimond);
			confirmActionRef_.PowerText = CharUpgradeManager.Instance.getUpgradeName(CharDBManager.Instance.currentRole,
											                                			CharDBManager.Instance.currentSubRole,
											                               				mCurrupgradeItemIndex,
											                              				currLevel);
			confirmActionRef_.CurrencyNo(currCost);
		}
		else
		{
			GenericPopup genericInsufficientDiamondRef_ = PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;
			genericInsufficientDiamondRef_.TitleText = "Insufficient Diamonds!  \n  Do You Want To Purchase?";
		}
	}
	

	private void HandleTimerGroup()
	{
		int currLevel 	= 	CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
																			CharDBManager.Instance.currentSubRole,
																			mCurrupgradeItemIndex);
		
		// The arrival timer cost is an int here, unlike the string buy prices, so it needs no
		// parsing.
		int currCoinCost = CharUpgradeManager.Instance.getUpgradeArrivalTimerCost(CharDBManager.Instance.currentRole,
																		CharDBManager.Instance.currentSubRole,
																		mCurrupgradeItemIndex,
																		currLevel);

		 _TimerCoinAmtText.text = currCoinCost.ToString();
	}
	
	private void HandleEquipGroup()
	{
		// Shows the level the equip will reach: for example, saved level 2 displays "3".
		_EquipUiLevelNoText.text =  (CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
																	CharDBManager.Instance.currentSubRole,
																	mCurrupgradeItemIndex) + 1).ToString();
	}
	
	private void HandleMaxedOutGroup()
	{
		
	}
	
	/// <summary>
	/// Maps state to a panel index: 3 when maxed, 0 when the level has no timer or the timer is in
	/// state 2, 1 when it is in state 0, and 2 when it is in state 3. Any other timer state falls
	/// through to 0.
	/// </summary>
	private int GetGroupIndex ()
	{
		int currUpgradlevel 	= 	CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
																					CharDBManager.Instance.currentSubRole,
																					mCurrupgradeItemIndex);

		// Checked before anything else, so a maxed item never touches the timer fields.
		if(CharUpgradeManager.Instance.isItemMaxUpgradeLevelReached(CharDBManager.Instance.currentRole,
																	CharDBManager.Instance.currentSubRole,
																	mCurrupgradeItemIndex))
		{
			return 3;
		}

		mTimerId     = 		TimerManager.Instance.generateIdforTimer(CharDBManager.Instance.currentRole,
																	 CharDBManager.Instance.currentSubRole,
																	 mCurrupgradeItemIndex,
																	 currUpgradlevel);

		mTimerVal    =       TimerManager.Instance.getInitialTimerValue (mTimerId);

		Debug.Log("currUpgradlevel" + currUpgradlevel);
		Debug.Log("mTimerVal" + mTimerVal);
		
		// Without a timer, the normal buy group is always chosen.
		if(mTimerVal > 0)
		{
			// A negative reference is made positive and added to the timer length; zero or
			// positive adds nothing. For example, mTimerVal 300 and a reference of -30 register a
			// length of 330.
			int cheatRef_ = TimerManager.Instance.getCheatRefTimestamp();
			if (cheatRef_ < 0)
			{
				cheatRef_ = cheatRef_ * -1;
				Debug.Log(cheatRef_ + " ***TIME forcool down CHEAT*** ");
			}
			else
			{
				cheatRef_ = 0;
			}

			// Registration happens once per callOnce cycle. Later ShowBuyUI calls only read the
			// state until OnEquipButtonClicked clears the flag.
			if(!callOnce)
			{
				callOnce = true;
			    TimerManager.Instance.setTimerObj 	   (0,
															mTimerId,
															mTimerVal + cheatRef_);
			}	
			// getCurrentTimerState is queried separately for each comparison, so each branch reads
			// a fresh value.
			if(TimerManager.Instance.getCurrentTimerState(mTimerId) == 2)
			{
				return 0;
			}
			else if (TimerManager.Instance.getCurrentTimerState(mTimerId) == 0)
			{
				return 1;
			}
			else if (TimerManager.Instance.getCurrentTimerState(mTimerId) == 3)
			{
				return 2;
			}
		}
		else
		{
			return 0;
		}
		
		return 0;
	}
	
	private void ShowBoard()
	{
		_UpgradeLevelBoard.SetActive (true);
		// Copies the saved level into the selected hero's CharAssetInfo entry;
		// mCurrupgradeItemIndex must be within that upgrades array.
		GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ()
			 	       .upgrades [mCurrupgradeItemIndex].itemLevel = SaveDBManager.Instance.getUpgradeLevelofItemFromSaveDB(CharDBManager.Instance.currentRole
																													,CharDBManager.Instance.currentSubRole
																													,mCurrupgradeItemIndex);


		// The level text comes from CharUpgradeManager, not from the value just copied above.
		int currUpgradlevel 	= 	CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
																					CharDBManager.Instance.currentSubRole,
																					mCurrupgradeItemIndex);


        // For example, level 4 gives "Level 4".
        _UpgradeLevelBoard.GetComponentInChildren<Text> ().text = "Level " + currUpgradlevel.ToString();
	}

	public void HideBoard()
	{
		_UpgradeLevelBoard.SetActive (false);
	}
	#endregion

	#region INGAME_CURRENCY_MGMT
	private bool IsEnoughCoin (int price_) {
        // Coins are checked against the in-game currency balance; diamonds use PremiumCurrency
        // below.
        int coins = CurrencyManager.Instance.CurrentIngameCurrency;
        if (price_ <= coins)
        {
            return true;
        }
        else
        {
            return false;
        }
    } 
    private bool IsEnoughDiamond (int price_) {
        int gold = CurrencyManager.Instance.PremiumCurrency;
        if (price_ <= gold)
        {
            return true;
        }
        else
        {
            return false;
        }
    } 

	/// <summary>
	/// Answer codes: 1 confirms, and 2 or -1 cancels. Any other value does nothing and leaves the
	/// popup open.
	/// </summary>
	public void PopupResultCoinButton (int pOption)  
	{
		// Read before the branch so that both the confirm and cancel events log the level before
		// any increment.
		int _UpgradeLevelScene = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole,
		                                                                        CharDBManager.Instance.currentSubRole,
		                                                         				mCurrupgradeItemIndex);
		int currCost = int.Parse(CharUpgradeManager.Instance.getUpgradeCostInCoins(CharDBManager.Instance.currentRole,
		                                                                           CharDBManager.Instance.currentSubRole,
		                                                                           mCurrupgradeItemIndex,
		                                                                           _UpgradeLevelScene));
		string sItem_Name = CharUpgradeManager.Instance.getUpgradeName (CharDBManager.Instance.currentRole,
        	                                                            CharDBManager.Instance.currentSubRole,
                                                                        mCurrupgradeItemIndex);

		string sCharacterName = CharDBManager.Instance.getCharacterName (CharDBManager.Instance.currentRole,
		                                                                 CharDBManager.Instance.currentSubRole);

        Debug.Log("sItem_Name---------" + sItem_Name);

        if (pOption == 1)   // YES
        {
			// The coin deduction, achievement totals and analytics share one try block. An
			// exception in any step is only logged, and the code after the catch still runs.
			try {
				CurrencyManager.Instance.decrementInGameCurrency(currCost);
				AchievementHandler.Instance._UsedCoins += currCost;
				SavedData.StoreData(SavedData.INT_PREF.PREF_USED_COINS, AchievementHandler.Instance._UsedCoins);
				AchievementHandler.Instance.UsedCoins(AchievementHandler.Instance._UsedCoins);
				CommonAnalyticAdapter.Instance.LogEventWithParams("UP BT Purchase", new Dictionary<string, object> {
					{"Action","Confirm"},
					{"Character_Level",sCharacterName},
					{"Duration",mTimerVal},
					{"Upgrade_Item_Name",sItem_Name},
					{"Upgrade_Item_Level",_UpgradeLevelScene},
					{"User_Level",XPManager.Instance.GetLevelNo()},
					{"Currency_Id","Coin"},
					{"Currency_Value",currCost},
					{"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
				});
			}
			catch{
				Debug.Log("UP BT Purchase error on(Coin) confirm");
			}

            // For a timed level, paying only starts the timer, and only when its state is 2. The
            // upgrade is applied later through OnEquipButtonClicked.
            if (mTimerVal > 0)
            {
                if (TimerManager.Instance.getCurrentTimerState(mTimerId) == 2)
                {
                    TimerManager.Instance.setTimerObj(1, mTimerId, mTimerVal);
                }
            }
            else
            {
				// A level without a timer applies at once: stats, save level, panel refresh, then
				// the 3D models.
				HandleSuccessFullPurchase();
				_UIUpgradeRef.UpdateAll3DUpgradeModel(); 
            }			

            // Refreshes the panel, which moves it to the timer group or to the next level's group.
            ShowBuyUI (mCurrupgradeItemIndex);
			PopupManager.Instance.HidePopup();

			// The tutorial flow moves on to mission selection after the first confirmed coin
			// purchase.
			if(ChapterDBManager.Instance.ISFTUE())
			{
				// FTUE 3 END
				CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <3>", new Dictionary<string, object> {
					{"Step",3}
				});
                _UIUpgradeRef.FTUELoadMissionSelection();
			}

        }
        else if (pOption == 2 || pOption == -1)
        {      // NO
			try {
				// A cancel still logs the full purchase data with Action "Cancel".
				CommonAnalyticAdapter.Instance.LogEventWithParams("UP BT Purchase", new Dictionary<string, object> {
					{"Action","Cancel"},
					{"Character_Level",sCharacterName},
					{"Duration",mTimerVal},
					{"Upgrade_Item_Name",sItem_Name},
					{"Upgrade_Item_Level",_UpgradeLevelScene},
					{"User_Level",XPManager.Instance.GetLevelNo()},
					{"Currency_Id","Coin"},
					{"Currency_Value",currCost},
					{"Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
				});
			}
			catch{
				Debug.Log("UP BT Purchase error on(Coin) Cancel");
			}
            PopupManager.Instance.HidePopup();
        }
	}
	/// <summary>
	/// Same answer codes as PopupResultCoinButton. A diamond purchase always applies at once, with
	/// no timer check.
	/// </summary>
	public void PopupResultDiamondButton (int pOption)  
	{
		int _UpgradeLevelScene = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole,
		                                                                        CharDBManager.Instance.currentSubRole,
		                                                         				mCurrupgradeItemIndex);
		int currCost = int.Parse(CharUpgradeManager.Instance.getUpgradeCostInGold(CharDBManager.Instance.currentRole,
		                                                                           CharDBManager.Instance.currentSubRole,
		                                                                           mCurrupgradeItemIndex,
		                                                                           _UpgradeLevelScene));
		string sItem_Name = CharUpgradeManager.Instance.getUpgradeName (CharDBManager.Instance.currentRole,
        	                                                            CharDBManager.Instance.currentSubRole,
                                                                        mCurrupgradeItemIndex);


        Debug.Log("sItem_Name---------" + sItem_Name);

		string sCharacterName = CharDBManager.Instance.getCharacterName (CharDBManager.Instance.currentRole,
		                                                                 CharDBManager.Instance.currentSubRole);
        if (pOption == 1)   // YES
        {
			try {
				// The diamond deduction and achievement updates share the try block with the
				// analytics call, as in the coin path.
				CurrencyManager.Instance.decrementPremiumCurrency(currCost);
				AchievementHandler.Instance._UsedDiamonds += currCost;
				SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS, AchievementHandler.Instance._UsedDiamonds);
				AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
				CommonAnalyticAdapter.Instance.LogEventWithParams("UP BT Purchase", new Dictionary<string, object> {
					{"Action","Confirm"},
					{"Character_Level",sCharacterName},
					{"Duration",mTimerVal},
					{"Upgrade_Item_Name",sItem_Name},
					{"Upgrade_Item_Level",_UpgradeLevelScene},
					{"Item_Cost",currCost},
					{"User_Level",XPManager.Instance.GetLevelNo()},
					{"Currency_Id","Diamond"},
					{"Currency_Value",currCost},
					{"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
				});
			}
			catch{
				Debug.Log("UP BT Purchase error on(Diamond) confirm");
			}
			// HandleSuccessFullPurchase already calls ShowBuyUI, so the call below refreshes the
			// panel a second time.
			HandleSuccessFullPurchase();
			_UIUpgradeRef.UpdateAll3DUpgradeModel();
            ShowBuyUI (mCurrupgradeItemIndex);
			PopupManager.Instance.HidePopup();
        }
        else if (pOption == 2 || pOption == -1)
        {      // NO
			try {
				CommonAnalyticAdapter.Instance.LogEventWithParams("UP BT Purchase", new Dictionary<string, object> {
					{"Action","Cancel"},
					{"Character_Level",sCharacterName},
					{"Duration",mTimerVal},
					{"Upgrade_Item_Name",sItem_Name},
					{"Upgrade_Item_Level",_UpgradeLevelScene},
					{"Item_Cost",currCost},
					{"User_Level",XPManager.Instance.GetLevelNo()},
					{"Currency_Id","Diamond"},
					{"Currency_Value",currCost},
					{"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
				});
			}
			catch{
				Debug.Log("UP BT Purchase error on(Diamond) cancel");
			}
			PopupManager.Instance.HidePopup();
        }
	}
	#endregion
	
	#region TIMER

	/// <summary>
	/// Only the minutes component is shown: 125 s gives "2:05M", and 3700 s (1 h 1 min 40 s) gives
	/// "1:40M" because the hours are dropped.
	/// </summary>
	private string GetTimeInMinute (int seconds_) {
		TimeSpan ts = TimeSpan.FromSeconds(seconds_);
		return ts.Minutes + ":" + ts.Seconds.ToString ("00") + "M";
	}

	/// <summary>
	/// For example, 3725 s gives "1:02:05H".
	/// </summary>
	private string GetTimeIHours (int seconds_) {
		TimeSpan ts = TimeSpan.FromSeconds(seconds_);
		return ts.Hours       + ":" + ts.Minutes.ToString ("00") + ":" + ts.Seconds.ToString ("00") + "H";
	}

	void Update () {
		// Runs only for levels with a timer; mTimerVal keeps its last value while the item is
		// maxed.
		if(mTimerVal > 0)
		{
			if(TimerManager.Instance.getCurrentTimerState(mTimerId) == 0)
			{
				_TimerText.text = TimerManager.Instance.getPendingTime(mTimerId);
			}
			
			// State 3 means the timer finished: an open skip popup is closed so that its diamond
			// charge cannot apply.
			if (TimerManager.Instance.getCurrentTimerState(mTimerId) == 3)
			{
				if(mIsTimerAvoidPopUpShown)
				{
					mIsTimerAvoidPopUpShown = false;
					PopupManager.Instance.HidePopup();
				}
				// ShowBuyUI moves the panel to group 2, so on later frames this check stops
				// further refreshes.
				if(mCurrGroupIndex!=2)
				{
					ShowBuyUI(mCurrupgradeItemIndex);
				}
			}
		}
	}

	/// <summary>
	/// Answer codes for the insufficient-funds popup: 1 or -1 means no and 2 means yes.
	/// </summary>
	void ResultLessCoin(int result_)
	{
		if(result_ == 1 || result_ == -1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
                                                              new Dictionary<string, object> {
				{"Action","NO"}
			});
			PopupManager.Instance.HidePopup();
		}
		else if(result_ == 2)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
			                                                  new Dictionary<string, object> {
				{"Action","YES"}
			});
            // The flag is set for IAPAdapter before the internet check, so it stays set even when
            // the screen does not change.
            IAPAdapter.Instance.isCoinSelected = true;
			// Without internet the popup stays open; otherwise the Deals screen opens unless it is
			// already showing.
			if(IAPAdapter.Instance.CheckInternet())
			{
                if (StateController.Instance.CurrentState != UIScreenState.Deals)
                {
                    StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
                }
				PopupManager.Instance.HidePopup();
			}
		}
	}

	/// <summary>
	/// Puts the finished level's timer in state 4, then applies the upgrade, which moves mTimerId
	/// on to the next level. callOnce is cleared so the next level's timer can be registered.
	/// </summary>
	public void	OnEquipButtonClicked  ()
	{
		// Cleared before the refresh inside HandleSuccessFullPurchase, so GetGroupIndex can
		// register the next level's timer.
		callOnce = false;
		TimerManager.Instance.setTimerState (mTimerId,
		                                     4);
		HandleSuccessFullPurchase();
		// Cleared again because that refresh may set callOnce, so the next ShowBuyUI call also
		// passes the check in GetGroupIndex.
		callOnce = false;
	}

	public void OnTimerButtonClicked ()
	{

		int currLevel = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
		                                                                        CharDBManager.Instance.currentSubRole,
		                                                                  mCurrupgradeItemIndex);

		// The skip price is the arrival timer cost of the current level and is checked against
		// diamonds.
		int currCoinCost = CharUpgradeManager.Instance.getUpgradeArrivalTimerCost(CharDBManager.Instance.currentRole,
		                                                                          CharDBManager.Instance.currentSubRole,
		                                                                          mCurrupgradeItemIndex,
		                                                                          currLevel);
		if(IsEnoughDiamond(currCoinCost))
		{
			// Set before the popup opens so that Update can close it if the timer ends while it is
			// showing.
			mIsTimerAvoidPopUpShown = true;
			ConfirmActionPopup confirmActionRef_ = PopupManager.Instance.ShowPopup("PfConfirmAction", PopUpArrivalTimeConfirmCondition, true) as ConfirmActionPopup;
			confirmActionRef_.SetCurrency(ConfirmActionPopup.EnumCurrency.Dimond);
			confirmActionRef_.PowerText = CharUpgradeManager.Instance.getUpgradeName(CharDBManager.Instance.currentRole,
											                                			CharDBManager.Instance.currentSubRole,
											                               				mCurrupgradeItemIndex,
											                              				currLevel);
			confirmActionRef_.CurrencyNo(currCoinCost);
		}
		else
		{
			// ResultLessDiamond uses the insufficient-funds codes, where 2 means yes.
			GenericPopup genericInsufficientCoinRef_ = PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;
			genericInsufficientCoinRef_.TitleText = "Insufficient Diamonds! \nDo You Want To Purchase?";
		}
	}

	public void PopUpArrivalTimeConfirmCondition(int result_)
	{
		// Cleared for every answer, since the popup is either closing or the player has acted.
		mIsTimerAvoidPopUpShown = false;
		if(result_ == 1)
		{
			// Diamonds are charged only if the timer is still running (state 0). If it already
			// finished, the confirm does nothing and the popup is not hidden here.
			if(TimerManager.Instance.getCurrentTimerState(mTimerId) == 0)
			{
				int currLevel = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
				                                                                CharDBManager.Instance.currentSubRole,
				                                                                mCurrupgradeItemIndex);
				
				// The cost is read again at confirm time, so it matches the level at that moment.
				int currCoinCost = CharUpgradeManager.Instance.getUpgradeArrivalTimerCost(CharDBManager.Instance.currentRole,
				                                                                          CharDBManager.Instance.currentSubRole,
				                                                                          mCurrupgradeItemIndex,
				                                                                          currLevel);
				CurrencyManager.Instance.decrementPremiumCurrency(currCoinCost);
				AchievementHandler.Instance._UsedDiamonds += currCoinCost;
				SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS, AchievementHandler.Instance._UsedDiamonds);
				AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
				// OnEquipButtonClicked sets the timer state and applies the upgrade, just as a
				// normal equip would.
				OnEquipButtonClicked();
				PopupManager.Instance.HidePopup();
			}
		}
		else if(result_ == 2 || result_ == -1)
		{
			PopupManager.Instance.HidePopup();
		}
	}
	 
	/// <summary>
	/// Shared by the diamond buy button and the timer skip button.
	/// </summary>
	public void ResultLessDiamond(int result_)
	{
		if(result_ == 1 || result_ == -1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
			                                                  new Dictionary<string, object> {
				{"Action","NO"}
			});
			PopupManager.Instance.HidePopup();
		}
		else if(result_ == 2)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
			                                                  new Dictionary<string, object> {
				{"Action","YES"}
			});
            // The flag is set for IAPAdapter before the internet check.
            IAPAdapter.Instance.isDiamondSelected = true;
			if(IAPAdapter.Instance.CheckInternet())
			{
                if (StateController.Instance.CurrentState != UIScreenState.Deals)
                {
                    StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
                }
                PopupManager.Instance.HidePopup();
			}
		}
	}

	#endregion

	// Hero Stat refreshing on buying upgrade
	private void HandleSuccessFullPurchase ()
	{
		// 1) Updating HeroStats as per upgrade

		HandleHeroStatUpdate ();

		// 2) Update Character upgrade Level in Saved DB
		CharUpgradeManager.Instance.incrementItemUpgradeLevel (CharDBManager.Instance.currentRole,
		                                          			   CharDBManager.Instance.currentSubRole,
		                                          			   mCurrupgradeItemIndex);
		// The order matters. HandleHeroStatUpdate ran before the level increment, so the stat
		// applied is the one for the level being bought. Swapping the two would apply the next
		// level's stat.
		_UIUpgradeRef.HandleRequiredStatSlot ();
        // Runs with the new level, so GetGroupIndex builds a new mTimerId and may register that
        // level's timer.
        ShowBuyUI(mCurrupgradeItemIndex);
		_UIUpgradeRef.HandleUpgradeStat(mCurrupgradeItemIndex);
		
    }

	// To handle Hero Stat change
	private void HandleHeroStatUpdate () {
		// Read before the increment in HandleSuccessFullPurchase, so it is the level being
		// completed.
		int currUpgradlevel 	= 	CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole,
		                                            CharDBManager.Instance.currentSubRole,
		                                            mCurrupgradeItemIndex);

		// The stored stat number is cast to the enum. A value matching none of the six cases
		// changes no stat, but UpdateHeroStat still runs.
		CharDBManager.Stats pChangeStat = (CharDBManager.Stats)CharUpgradeManager.Instance.getItemUpgradeWhichStat(CharDBManager.Instance.currentRole,
		                                                                         									   CharDBManager.Instance.currentSubRole,
		                                                                         									   mCurrupgradeItemIndex,
		                                                                         									   currUpgradlevel);


		float pNewStatValue = CharUpgradeManager.Instance.getItemUpgradeStatValue (CharDBManager.Instance.currentRole,
		                                                                           CharDBManager.Instance.currentSubRole,
		                                                                           mCurrupgradeItemIndex,
		                                                                           currUpgradlevel);

		// NOTE: It wont only update, it will also update saveDB

		switch (pChangeStat) {
				case CharDBManager.Stats.GUN_POWER:
					// Each case follows the same pattern: set the new value in CharDBManager, then
					// write that stat for the role and sub-role to the save DB.
					CharDBManager.Instance.setGunPower (CharDBManager.Instance.currentRole,
				                                     	CharDBManager.Instance.currentSubRole,
				                                     	pNewStatValue);

				SaveDBManager.Instance.updateGunPowerInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;

				case CharDBManager.Stats.GUN_RANGE :
					CharDBManager.Instance.setGunRange (CharDBManager.Instance.currentRole,
				                                     	CharDBManager.Instance.currentSubRole,
				                                     	pNewStatValue);
				
				SaveDBManager.Instance.updateGunRangeInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;
				
				case CharDBManager.Stats.GUN_ZOOM :
					CharDBManager.Instance.setGunZoom (CharDBManager.Instance.currentRole,
				                                     	CharDBManager.Instance.currentSubRole,
				                                     	pNewStatValue);
				
				SaveDBManager.Instance.updateGunZoomInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;
				
				case CharDBManager.Stats.GUN_STABILITY :
					CharDBManager.Instance.setGunStability (CharDBManager.Instance.currentRole,
				                                     	CharDBManager.Instance.currentSubRole,
				                                     	pNewStatValue);

				SaveDBManager.Instance.updateGunStabilityInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;
				
				case CharDBManager.Stats.GUN_CLIPSIZE :
					CharDBManager.Instance.setGunClipSize (CharDBManager.Instance.currentRole,
				                                     	CharDBManager.Instance.currentSubRole,
				                                     	pNewStatValue);
				
				SaveDBManager.Instance.updateClipSizeInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;
				
				case CharDBManager.Stats.GUN_MELEE_POWER :
					CharDBManager.Instance.setGunMeleePower (CharDBManager.Instance.currentRole,
				                                      	   CharDBManager.Instance.currentSubRole,
				                                     	   pNewStatValue);

				SaveDBManager.Instance.updateMeleePowerInSaveDB(CharDBManager.Instance.currentRole,
				                                                  CharDBManager.Instance.currentSubRole);
				break;

		}

        // Runs after the switch, for every upgrade, whichever stat changed.
        GameHeroManager.Instance.UpdateHeroStat();
    }

	private void NotificationCalled()
	{
		// The delay comes from the arrival timer value looked up by the current mTimerId.
		int time = CharUpgradeManager.Instance.getUpgradeArrivalTimerValue(mTimerId);
		// PlayerPrefs.GetInt returns 0 for a missing key, so the notification is sent unless
		// "Notification" has been set to a nonzero value.
		if(PlayerPrefs.GetInt("Notification") == 0)
		{
			NotificationHandler.SendNotification(1,
			                                     time,
			                                     "Upgrade Completed!",
			                                     "You can now use your latest upgrade in the game!",
			                                     new Color32(0xff, 0x44, 0x44, 255), true, false, true, "notify_icon_small", NotificationHandler.NotificationExecuteMode.Inexact);
		}
	}


	private void HandleGlowEffect (int upgradeIndex_) {
	}
}
