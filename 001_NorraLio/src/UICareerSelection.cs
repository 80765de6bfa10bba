/*
 * Drives the buy and equip controls for one sub-role character of the role held in
 * CharDBManager.mCurrentRoleSelectedTemp. ShowBuyButtonUI reads the availability state, prices and
 * unlock chapter from CharDBManager, caches them in fields, and decides which of the coin,
 * diamond, equip or equipped controls is visible. The coin and diamond click handlers reuse those
 * cached values to choose between the normal and after-unlock price, then open a confirm or
 * insufficient-funds popup; the confirm callbacks change the item's availability state, save it
 * and charge the cached price. Equipping demotes the other entries in state 2, marks the chosen
 * one EQUIPPED, saves the choice and refreshes hero stats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NorraLio.Popup;
using NorraLio;
using NorraLio.GameStateMachine;

public class UICareerSelection : MonoBehaviour {
	
	/// <summary>
	/// Sub-role index last passed to ShowBuyButtonUI; every click handler and popup callback acts
	/// on this index within the currently selected role.
	/// </summary>
	int mBuyButtonItemIndex = 0;
	[SerializeField] Text _Coin_Value;
	[SerializeField] Text _Diamond_Value;
	[SerializeField] GameObject _Equipped;
	[SerializeField] GameObject _Equip;
	[SerializeField] Text _ChapterNum;
	[SerializeField] Text _ChapterNumDaimond;
	[SerializeField] GameObject _BuyButtonCoins;
	[SerializeField] GameObject _BuyButtonDaimond;
	/// <summary>
	/// Availability state of the shown item; ShowBuyButtonUI branches on 0, 1 and 2 as in the
	/// ButtonType note below.
	/// </summary>
	int mPurchaseStatus = 0;
	/// <summary>
	/// Compared with mCharUnlockedChap by the click handlers: a current chapter below the unlock
	/// chapter selects the normal price, otherwise the after-unlock price applies.
	/// </summary>
	int mCurrentChapter;
	int mCharUnlockedChap;
	/// <summary>
	/// These four prices are cached by ShowBuyButtonUI and are valid only until its next call; the
	/// click and confirm handlers charge these cached values without rereading CharDBManager.
	/// </summary>
	int mcoins = 0;
	int mdiamonds = 0;
	int mcoinsAfterUnlock = 0;
	int mdiamondsAfterUnlock = 0;
	/// <summary>
	/// One entry per direct child of this transform, in child order, filled once in Awake.
	/// </summary>
	List <GameObject> mBuyButtonList = new List<GameObject>();
	[SerializeField]
	private UIRolePolice _UIRolePoliceRef = null;


	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Filling the list here means it exists before any ShowBuyButtonUI call toggles children;
	/// running LoadData a second time would append every child again.
	/// </summary>
	void Awake()
	{
		LoadData();
	}

	void LoadData()
	{
		// Only direct children are collected, not deeper descendants.
		for(int i = 0; i < transform.childCount; i++)
		{
			mBuyButtonList.Add(transform.GetChild(i).gameObject);
		}
	}

	//ButtonType 0:buyButton 1:Equip 2:Equipped
	public void clearBuyButtons()
	{
		_Equipped.SetActive(false);
		_Equip.SetActive(false);
		_BuyButtonCoins.SetActive(false);
		_BuyButtonDaimond.SetActive(false);
	}

	/// <summary>
	/// Must run before either click handler, because it sets the item index, prices and chapter
	/// values those handlers read.
	/// </summary>
	public void ShowBuyButtonUI(int ButtonNameIndex_)
	{
		mPurchaseStatus = CharDBManager.Instance.getCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp,ButtonNameIndex_);
		mBuyButtonItemIndex = ButtonNameIndex_;
		mcoins         = CharDBManager.Instance.getCharCost(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_);
		mdiamonds      = CharDBManager.Instance.getPremiumCharCost(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_);
		// Both chapter labels get the same unlock chapter, one for the coin button and one for the
		// diamond button.
		_ChapterNum.text     = CharDBManager.Instance.getCharUnlockingChapter(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_).ToString();
		_ChapterNumDaimond.text     = CharDBManager.Instance.getCharUnlockingChapter(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_).ToString();
		mcoinsAfterUnlock      = CharDBManager.Instance.getCharCostAfterUnlock(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_);
		mdiamondsAfterUnlock      = CharDBManager.Instance.getPremiumCharCostAfterUnlock(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_);

		mCurrentChapter = ChapterDBManager.Instance.currentChapter;
		mCharUnlockedChap = CharDBManager.Instance.getCharUnlockingChapter(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_);

		// GetGroupIndex returns 0, so only the first child stays active and the state branch below
		// always runs.
		int groupIndex = GetGroupIndex();

		for(int i = 0; i < mBuyButtonList.Count; i++)
		{
			if(i == groupIndex)
				mBuyButtonList[i].SetActive(true);
			else
				mBuyButtonList[i].SetActive(false);
		}

		if(groupIndex == 0)
		{
			if(mPurchaseStatus == 0)
			{	
				// Example: current chapter 3 with unlock chapter 5 shows the normal price; at
				// chapter 5 or later the after-unlock price is shown.
				if(mCurrentChapter < mCharUnlockedChap)
					HandleBuyCoins(mBuyButtonItemIndex);
				else if(mCurrentChapter >= mCharUnlockedChap)
					HandleBuyCoinsAfterUnlocking(mBuyButtonItemIndex);
			}
			else if (mPurchaseStatus == 1)
			{
				HandleEquipButton(mBuyButtonItemIndex);
			}
			else if(mPurchaseStatus == 2)
			{
				// State 2 goes straight into the full equip routine, so showing an equipped item
				// re-saves it and reruns the demotion pass.
				HandleEquippedButton(mBuyButtonItemIndex);
			}
		}
	}
	

	/// <summary>
	/// The coin button shows only when the coin price is strictly larger: coins 500 with diamonds 0
	/// shows coins at 500, while equal prices, including both 0, show the diamond button. The label
	/// text is reread from CharDBManager, not taken from the cached field.
	/// </summary>
	public void HandleBuyCoins(int ButtonNameIndex_)
	{
		if(mcoins > mdiamonds)
		{
			_BuyButtonCoins.SetActive(true);
			_BuyButtonDaimond.SetActive(false);
			_Coin_Value.text = CharDBManager.Instance.getCharCost(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_).ToString();
		}
		else
		{
			_BuyButtonCoins.SetActive(false);
			_BuyButtonDaimond.SetActive(true);
			_Diamond_Value.text = CharDBManager.Instance.getPremiumCharCost(CharDBManager.Instance.mCurrentRoleSelectedTemp,ButtonNameIndex_).ToString();
		}
	}


	/// <summary>
	/// Same strict comparison as HandleBuyCoins, applied to the after-unlock prices.
	/// </summary>
	public void HandleBuyCoinsAfterUnlocking(int ButtonNameIndex_)
	{
		if(mcoinsAfterUnlock > mdiamondsAfterUnlock)
		{
			_BuyButtonCoins.SetActive(true);
			_BuyButtonDaimond.SetActive(false);
			_Coin_Value.text = CharDBManager.Instance.getCharCostAfterUnlock(CharDBManager.Instance.mCurrentRoleSelectedTemp, ButtonNameIndex_).ToString();
		}
		else
		{
			_BuyButtonCoins.SetActive(false);
			_BuyButtonDaimond.SetActive(true);
			_Diamond_Value.text = CharDBManager.Instance.getPremiumCharCostAfterUnlock(CharDBManager.Instance.mCurrentRoleSelectedTemp,ButtonNameIndex_).ToString();
		}
	}

	/// <summary>
	/// Turns on Equip and hides both buy buttons; the Equipped control is not touched and the index
	/// argument is not used.
	/// </summary>
	public void HandleEquipButton(int ButtonNameIndex_)
	{
		Debug.Log("HandleEquipButton");
		_Equip.SetActive(true);
		_BuyButtonCoins.SetActive(false);
		_BuyButtonDaimond.SetActive(false);
	}


	/// <summary>
	/// Makes the cached item the equipped character of its role. Any other entry in state 2, in any
	/// role, is set back to EQUIP, the chosen item is set to EQUIPPED and saved, and the UI
	/// switches to the Equipped control.
	/// </summary>
	public void HandleEquippedButton(int ButtonNameIndex_)
	{
		Debug.Log(" HandleEquippedButtonHandleEquippedButtonHandleEquippedButton "+ButtonNameIndex_);

		if (ChapterDBManager.Instance.ISFTUE())
		{
			// During FTUE this analytics step is logged before any state changes.
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"FTUE <6>", new Dictionary<string, object>{
				{"Step", 7},
			});
		}

		// The pass covers every role and each of its sub-roles, so at most the chosen item is left
		// in state 2 from this loop.
		for(int i = 0; i < CharDBManager.Instance.getNoOfRoles(); i++)
		{
			Debug.Log(" " + CharDBManager.Instance.getNoOfRoles() + " yyyy " + CharDBManager.Instance.mCurrentRoleSelectedTemp + " nnnn " +  mBuyButtonItemIndex);
			for(int j = 0; j < CharDBManager.Instance.getNoOfSubRoles(i); j++)
			{
				Debug.Log(i + " ppp " + CharDBManager.Instance.getNoOfSubRoles(i));
				if(i!= CharDBManager.Instance.mCurrentRoleSelectedTemp)
				{
					int charAvailableState = CharDBManager.Instance.getCharAvailabilityState(i,j);
					Debug.Log(" state " + charAvailableState + " i " + i + " j " + j);
					if(charAvailableState == 2)
						CharDBManager.Instance.setCharAvailabilityState(i,j,CharDBManager.Instance.EQUIP);
				}
				else
				{
					// Within the selected role the clicked sub-role is skipped, so its state is
					// set only once, after the loop.
					if(j != mBuyButtonItemIndex)
					{
						int charAvailableState = CharDBManager.Instance.getCharAvailabilityState(i,j);
						if(charAvailableState  == 2)
							CharDBManager.Instance.setCharAvailabilityState(i,j,CharDBManager.Instance.EQUIP);
					}
				}
			}
		}

		// States are set first, then the role and sub-role are saved and handed to setCharRoles.
		CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIPPED);
		SaveDBManager.Instance.updateCurrentRoleInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp);
		SaveDBManager.Instance.updateCurrentSubRoleInSaveDB(mBuyButtonItemIndex);
		CharDBManager.Instance.setCharRoles(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);

		// Only the chosen item's availability is written to the save database here; the demoted
		// entries change in CharDBManager only within this method.
		SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);

		_Equipped.SetActive(true);
		_Equip.SetActive(false);
		_BuyButtonCoins.SetActive(false);
		_BuyButtonDaimond.SetActive(false);

		// Runs after setCharRoles, so the stat update sees the newly set character.
		GameHeroManager.Instance.UpdateHeroStat();

		string roleName = CharDBManager.Instance.getRoleName(CharDBManager.Instance.currentRole);
		string subRole =  CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);

		CommonAnalyticAdapter.Instance.LogEventWithParams(
			"CS BT Equip", new Dictionary<string, object>(){
				{"Character_Role", roleName},
				{"Character_Level", subRole},
			});

		// During FTUE the flow jumps straight to mission selection; otherwise the 3D preview plays
		// its fidget animation. The two checks each call ISFTUE.
		if(ChapterDBManager.Instance.ISFTUE())
		{
			_UIRolePoliceRef.LoadMissionSeclectionDirect();
		}
		if(!ChapterDBManager.Instance.ISFTUE())
		{
			_UIRolePoliceRef.ThreeDUIHandlerRef.PlayFidgetAnimation();
		}
	}


	public int GetGroupIndex()
	{
		
		return 0;
	}


	/// <summary>
	/// Handles a press on the coin button using the values cached by ShowBuyButtonUI. If enough
	/// in-game currency is held, a confirm popup is opened whose callback matches the price tier;
	/// otherwise an insufficient-coins popup routed to ResultLessCoin is shown.
	/// </summary>
	public void OnCoinButtonClicked()
	{
		if(mCurrentChapter < mCharUnlockedChap)
		{
			if(CurrencyManager.Instance.CurrentIngameCurrency >= mcoins)
			{
				// Normal price tier: the confirm callback charges mcoins, which is also the price
				// shown in the popup.
				ConfirmActionPopup	popup = PopupManager.Instance.ShowPopup("PfConfirmAction", CoinButtonClickedResult, true) as ConfirmActionPopup;
				popup.SetCurrency(ConfirmActionPopup.EnumCurrency.Coin);
				popup.PowerText = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
				popup.CurrencyNo(mcoins);
				// The FTUE step is advanced as soon as the popup opens, before the player answers;
				// confirming advances it again through HandleConfirmFTUE.
				if(ChapterDBManager.Instance.ISFTUE())
				{
					HandleBuyButtonFTUE();
				}
			}
			else if(CurrencyManager.Instance.CurrentIngameCurrency < mcoins)
			{
				GenericPopup popup =  PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessCoin, true) as GenericPopup;
				popup.TitleText = " Insufficient Coins! \n Do You Want To Purchase?";
			}
		}
		else if(mCurrentChapter >= mCharUnlockedChap)
		{
			// After-unlock tier, e.g. balance 300 and mcoinsAfterUnlock 250 opens the confirm
			// popup, while a balance of 200 opens the insufficient-coins popup.
			if(CurrencyManager.Instance.CurrentIngameCurrency >= mcoinsAfterUnlock)
			{
				ConfirmActionPopup	popup = PopupManager.Instance.ShowPopup("PfConfirmAction", CoinButtonClickedResultAfterUnlock, true) as ConfirmActionPopup;
				popup.SetCurrency(ConfirmActionPopup.EnumCurrency.Coin);
				popup.PowerText = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
				popup.CurrencyNo(mcoinsAfterUnlock);
				if(ChapterDBManager.Instance.ISFTUE())
				{
					HandleBuyButtonFTUE();
				}
			}
			else if(CurrencyManager.Instance.CurrentIngameCurrency < mcoinsAfterUnlock)
			{
				GenericPopup popup =  PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessCoin, true) as GenericPopup;
				popup.TitleText = "Insufficient Coins!\n Do You Want To Purchase?";
			}
		}

	}

	/// <summary>
	/// Result 1 or -1 logs "NO" and closes the popup; 2 logs "YES" and heads for the Deals screen;
	/// any other value does nothing.
	/// </summary>
	public void ResultLessCoin(int result_)
	{
		if(result_ == 1|| result_ == -1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"EV PP InsufficientFunds", new Dictionary<string, object>{
					{"Action", "NO"},
				});
			PopupManager.Instance.HidePopup();
		}
		else if (result_ == 2)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"EV PP InsufficientFunds", new Dictionary<string, object>{
					{"Action", "YES"},
				});
			// The flag is set before the internet check, so it stays set even when the check fails
			// and the popup remains open.
			IAPAdapter.Instance.isCoinSelected = true;
			if (IAPAdapter.Instance.CheckInternet())
			{
				// The exit animation starts only when the Deals screen is not already current; the
				// popup is hidden in both cases once the internet check passes.
				if (StateController.Instance.CurrentState != UIScreenState.Deals)
				{
					StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
				}
				PopupManager.Instance.HidePopup ();
			}
		}
	}

	/// <summary>
	/// Tells the FTUE character component that the buy step is done; the FTUECharacter component
	/// must be present on FTUECharacterRef.
	/// </summary>
	private void HandleBuyButtonFTUE()
	{
		_UIRolePoliceRef.FTUECharacterRef.GetComponent<FTUECharacter> ().OnActionComplete ();
	}



	/// <summary>
	/// Diamond counterpart of OnCoinButtonClicked, checking PremiumCurrency against mdiamonds or
	/// mdiamondsAfterUnlock according to the chapter comparison.
	/// </summary>
	public void OnDiamondButtonClicked()
	{
		if(mCurrentChapter < mCharUnlockedChap)
		{
			if(CurrencyManager.Instance.PremiumCurrency >= mdiamonds)
			{
				ConfirmActionPopup	popup = PopupManager.Instance.ShowPopup("PfConfirmAction", DiamondButtonClickedResult, true) as ConfirmActionPopup;
				popup.SetCurrency(ConfirmActionPopup.EnumCurrency.Dimond);
				popup.PowerText = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
				popup.CurrencyNo(mdiamonds);
				if(ChapterDBManager.Instance.ISFTUE())
				{
					HandleBuyButtonFTUE();
				}
			}
			else if(CurrencyManager.Instance.PremiumCurrency < mdiamonds)
			{
				GenericPopup popup =  PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;
				popup.TitleText = "Insufficient Diamonds! \n Do You Want To Purchase?";
			}
		}
		else if(mCurrentChapter >= mCharUnlockedChap)
		{
			if(CurrencyManager.Instance.PremiumCurrency >= mdiamondsAfterUnlock)
			{
				ConfirmActionPopup	popup = PopupManager.Instance.ShowPopup("PfConfirmAction", DiamondButtonClickedResultAfterUnlock, true) as ConfirmActionPopup;
				popup.SetCurrency(ConfirmActionPopup.EnumCurrency.Dimond);
				popup.PowerText = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
				popup.CurrencyNo(mdiamondsAfterUnlock);
				if(ChapterDBManager.Instance.ISFTUE())
				{
					HandleBuyButtonFTUE();
				}
			}
			else if(CurrencyManager.Instance.PremiumCurrency < mdiamondsAfterUnlock)
			{
				GenericPopup popup =  PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond, true) as GenericPopup;
				popup.TitleText = "Insufficient Diamonds! \nDo You Want To Purchase?";
			}
		}
	}


	/// <summary>
	/// Same result handling as ResultLessCoin, but sets the diamond selection flag instead of the
	/// coin one.
	/// </summary>
	public void ResultLessDiamond(int result_)
	{
		if(result_ == 1|| result_ == -1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"EV PP InsufficientFunds", new Dictionary<string, object>{
					{"Action", "NO"},
				});
			PopupManager.Instance.HidePopup();
		}
		else if (result_ == 2)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"EV PP InsufficientFunds", new Dictionary<string, object>{
					{"Action", "YES"},
				});
			IAPAdapter.Instance.isDiamondSelected = true;
			if (IAPAdapter.Instance.CheckInternet())
			{
				if (StateController.Instance.CurrentState != UIScreenState.Deals)
				{
					StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
				}
				PopupManager.Instance.HidePopup ();
			}
		}
	}


	/// <summary>
	/// Confirm callback for a normal-price coin purchase. Option 1 marks the item EQUIP, saves it,
	/// shows the Equip button, charges mcoins and adds it to the spent-coins total; option 2 or -1
	/// only logs a cancel and closes the popup; other values do nothing.
	/// </summary>
	public void CoinButtonClickedResult(int PopUpOption)
	{
		// Names are read before the branch so both the confirm and cancel events carry them.
		string roleName = CharDBManager.Instance.getRoleName(CharDBManager.Instance.mCurrentRoleSelectedTemp);
		string subRole =  CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
		Debug.Log("currentRole  >>>>>>>>>"+roleName + "currentSubRole   "+subRole );

		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			// The charge happens before the analytics event, so Account_Balance logs whatever
			// balance remains after it.
			CurrencyManager.Instance.decrementInGameCurrency(mcoins);
			// Running total of coins spent, stored in preferences and passed to the achievement
			// handler for checking.
			AchievementHandler.Instance._UsedCoins+=mcoins;
			SavedData.StoreData(SavedData.INT_PREF.PREF_USED_COINS,AchievementHandler.Instance._UsedCoins);
			AchievementHandler.Instance.UsedCoins(AchievementHandler.Instance._UsedCoins);
			PopupManager.Instance.HidePopup();

			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"CS BT Purchase", new Dictionary<string, object>{
					{"Action", "Confirm"},
					{"Character_Role", roleName},
					{"Character_Level", subRole},
					{"Cost", mcoins},
					{"User_Level", XPManager.Instance.GetLevelNo()},
					{"Currency_Id", "Coins"},
					{"Currency_Value", mcoins},
					{"Account_Balance", CurrencyManager.Instance.CurrentIngameCurrency},
				});
			// FTUE progress advances only after the purchase steps have run.
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"CS BT Purchase", new Dictionary<string, object>{
					{"Action", "Cancel"},
					{"Character_Role", roleName},
					{"Character_Level", subRole},
					{"Cost", mcoins},
					{"User_Level", XPManager.Instance.GetLevelNo()},
					{"Currency_Id", "Coins"},
					{"Currency_Value", mcoins},
					{"Account_Balance", CurrencyManager.Instance.CurrentIngameCurrency},
				});
			PopupManager.Instance.HidePopup();
		}
	}

	/// <summary>
	/// Diamond counterpart of CoinButtonClickedResult, charging mdiamonds from premium currency and
	/// adding it to the spent-diamonds total.
	/// </summary>
	public void DiamondButtonClickedResult(int PopUpOption)
	{
		string roleName = CharDBManager.Instance.getRoleName(CharDBManager.Instance.mCurrentRoleSelectedTemp);
		string subRole =  CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
		Debug.Log("currentRole  >>>>>>>>>"+roleName + "currentSubRole   "+subRole );
		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			// As in the coin version, the charge precedes the event so Account_Balance logs the
			// remaining premium balance.
			CurrencyManager.Instance.decrementPremiumCurrency(mdiamonds);
			AchievementHandler.Instance._UsedDiamonds+=mdiamonds;
			SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS,AchievementHandler.Instance._UsedDiamonds);
			AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
			PopupManager.Instance.HidePopup();

			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"CS BT Purchase", new Dictionary<string, object>{
					{"Action", "Confirm"},
					{"Character_Role", roleName},
					{"Character_Level", subRole},
					{"Cost", mdiamonds},
					{"User_Level", XPManager.Instance.GetLevelNo()},
					{"Currency_Id", "Diamond"},
					{"Currency_Value", mdiamonds},
					{"Account_Balance", CurrencyManager.Instance.PremiumCurrency},
				});
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
		{
			CommonAnalyticAdapter.Instance.LogEventWithParams(
				"CS BT Purchase", new Dictionary<string, object>{
					{"Action", "Cancel"},
					{"Character_Role", roleName},
					{"Character_Level", subRole},
					{"Cost", mdiamonds},
					{"User_Level", XPManager.Instance.GetLevelNo()},
					{"Currency_Id", "Diamond"},
					{"Currency_Value", mdiamonds},
					{"Account_Balance", CurrencyManager.Instance.PremiumCurrency},
				});
			PopupManager.Instance.HidePopup();
		}
	}

	/// <summary>
	/// After-unlock diamond confirm: the same purchase steps, charging mdiamondsAfterUnlock, with
	/// no analytics event on either branch.
	/// </summary>
	public void DiamondButtonClickedResultAfterUnlock(int PopUpOption)
	{
		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			CurrencyManager.Instance.decrementPremiumCurrency(mdiamondsAfterUnlock);
			AchievementHandler.Instance._UsedDiamonds+=mdiamondsAfterUnlock;
			SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS,AchievementHandler.Instance._UsedDiamonds);
			AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
			PopupManager.Instance.HidePopup();
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
			PopupManager.Instance.HidePopup();
	}

	/// <summary>
	/// After-unlock coin confirm: the same purchase steps, charging mcoinsAfterUnlock, with no
	/// analytics event on either branch.
	/// </summary>
	public void CoinButtonClickedResultAfterUnlock(int PopUpOption)
	{
		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			CurrencyManager.Instance.decrementInGameCurrency(mcoinsAfterUnlock);
			AchievementHandler.Instance._UsedCoins+=mcoinsAfterUnlock;
			SavedData.StoreData(SavedData.INT_PREF.PREF_USED_COINS,AchievementHandler.Instance._UsedCoins);
			AchievementHandler.Instance.UsedCoins(AchievementHandler.Instance._UsedCoins);
			PopupManager.Instance.HidePopup();
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
			PopupManager.Instance.HidePopup();
	}

	/// <summary>
	/// Marks the item EQUIP, saves it and shows the Equip button, but charges no currency and
	/// records no spending.
	/// </summary>
	public void CoinButtonClickedResultInApp(int PopUpOption)
	{
		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			PopupManager.Instance.HidePopup();
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
			PopupManager.Instance.HidePopup();
	}
	
	/// <summary>
	/// Same steps as CoinButtonClickedResultInApp; nothing here depends on the currency type.
	/// </summary>
	public void DiamondButtonClickedResultInApp(int PopUpOption)
	{
		if(PopUpOption == 1)
		{
			CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex,CharDBManager.Instance.EQUIP);
			SaveDBManager.Instance.updateCharAvailabilityInSaveDB(CharDBManager.Instance.mCurrentRoleSelectedTemp, mBuyButtonItemIndex);
			HandleEquipButton(mBuyButtonItemIndex);
			PopupManager.Instance.HidePopup();
			if(ChapterDBManager.Instance.ISFTUE())
			{
				HandleConfirmFTUE();
			}
		}
		else if(PopUpOption == 2 || PopUpOption ==-1)
			PopupManager.Instance.HidePopup();
	}

	/// <summary>
	/// Same call as HandleBuyButtonFTUE, used after a purchase is confirmed rather than when the
	/// popup opens.
	/// </summary>
	private void HandleConfirmFTUE()
	{
		_UIRolePoliceRef.FTUECharacterRef.GetComponent<FTUECharacter> ().OnActionComplete ();
	}
}
