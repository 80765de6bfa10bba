/*
 * Drives the store screen. It builds a row of tab buttons from a serialized name list, highlights
 * one, and shows the matching content panel from _DealButtonsStates. It fills the item panels from
 * parallel lists held by IAPAdapter.Instance. Start fixes the setup order: animator, enter
 * animation, tabs, then item data, so a shortfall in item data can hide panels the tabs just
 * showed. Purchase buttons forward to CommonIAPAdapter only after an internet check that otherwise
 * raises a popup. The remaining handlers wire reward-video offers through PopupManager callbacks
 * and share the chosen power-up reward with UISecondHome through a static field.
 */
using NorraLio.Popup;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class UIDeals : NorraLio.GameStateMachine.UIScreen
{
    
    /// <summary>
    /// Tab labels in display order. A label's index (0, 1 or 2) selects the matching entry of
    /// _DealButtonsStates, and each label also becomes its button's GameObject name, which clicks
    /// and HandleColor match on.
    /// </summary>
    [SerializeField]
    List<string> _DealsButtonList = new List<string>();
    
    [SerializeField]
    GameObject _DealsButtonPanel;
    
    [SerializeField]
    GameObject _DealsButtonPrefab;

	[SerializeField]
	GameObject noInternetConnection;
	/// <summary>
	/// Content panels for the tabs, indexed like _DealsButtonList; the code reads indices 0 to 2,
	/// so at least three entries are required.
	/// </summary>
	[SerializeField]
	List<GameObject> _DealButtonsStates=new List<GameObject>();
	
	[SerializeField]
	GameObject _ADsFreeCoin1;
	[SerializeField]
	GameObject _ADsFreeCoin2;
	[SerializeField]
	GameObject _ADsFreeCoin3;
	
	[SerializeField]
	GameObject _ADsFreeDiamond1;
	[SerializeField]
	GameObject _ADsFreeDiamond2;
	[SerializeField]
	GameObject _ADsFreeDiamond3;
	
	[SerializeField]
	private GameObject _OperatorBlngPanel;
private	Animator mAnimator;
		
	/// <summary>
	/// Buttons created by CreateDealsButtons in the same order as _DealsButtonList, so index i here
	/// is tab i.
	/// </summary>
	List<UnityEngine.UI.Button> mButtonObjectList = new List<UnityEngine.UI.Button>();
	
	/// <summary>
	/// Item panels, each expected to carry a PurchaseableItem. FillCoinData reads IAPAdapter's
	/// lists at the same index i, so _TitleName, _Coinlist, _Currency, _AdsFree and _SaleList must
	/// each be at least this long.
	/// </summary>
	[SerializeField]
	List<GameObject> _CoinPanelList = new List<GameObject>();
	
	/// <summary>
	/// Background of the selected tab; unselected tabs use mDeActivateColor.
	/// </summary>
	private Color32 mActivateColor = new Color32(76,94,104,255);
	private Color32 mDeActivateColor = new Color32(202,196,170,255);

	/// <summary>
	/// Pressed tints keep the same RGB with alpha 200 out of 255, so a pressed tab shows slightly
	/// translucent.
	/// </summary>
	private Color32 mActivatePressedColor = new Color32(76,94,104,200);
	private Color32 mDeActivatePressedColor = new Color32(202,196,170,200);

	/// <summary>
	/// Selected tab text uses the unselected background RGB (202,196,170), inverting colors against
	/// the dark selected background; unselected text is near-black.
	/// </summary>
	private Color32 mActivatedTextColor=new Color32(202,196,170,255);
	private Color32 mDeActivatedTextColor=new Color32(50,50,50,255);
	
	[SerializeField]
	private Text _PowerUpFullValue1;
	[SerializeField]
	private Text _PowerUpFullValue2;
	[SerializeField]
	private Text _PowerUpFullValue3;
	
	[SerializeField]
	private Text _PurchaseNotAvalaible;

	void Start ()
	{
		// The animator must be fetched first because SetEnterAnimation triggers on it.
		// FillCoinData runs after CreateDealsButtons, so when item data is missing its offline
		// branch hides the tab panel and tab 0 content that CreateDealsButtons may have just
		// shown.
		mAnimator = GetComponent<Animator>();
		SetEnterAnimation();
        CreateDealsButtons();
		FillCoinData();
		//---added analytics dashboard----//
		CommonAnalyticAdapter.Instance.LogEventWithParams("ST SC Store", null);
		//------*******end here********-----//
		
		_PurchaseNotAvalaible.text="Purchases Not Available \n Please Try Later";
   	
	}
		
	/// <summary>
	/// With sceneLoad_ true the target is stored as NextSceneState and the screen exits to Loading;
	/// otherwise it exits straight to screenState_.
	/// </summary>
	public void LoadScreen(NorraLio.GameStateMachine.StateInfo screenState_ , bool sceneLoad_ = false)
	{
		if(sceneLoad_)
		{
			NorraLio.GameStateMachine.StateController.Instance.NextSceneState = screenState_;
			SetExitAnimation(UIScreenState.Loading);
		}

		else
		{
			SetExitAnimation(screenState_);
		}
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		//---addded mcaro shop value----//
		if(IAPAdapter.Instance._Coinlist !=null)
			{
				// Index 16 is read, so the list must hold at least 17 values; all three full
				// power-up labels show that same value. Unity calls OnEnable before Start on an
				// enabled object, so these labels are set before the tabs are built.
				if(IAPAdapter.Instance._Coinlist.Count>16)
				{
					_PowerUpFullValue1.text=IAPAdapter.Instance._Coinlist[16].ToString();
					_PowerUpFullValue2.text=IAPAdapter.Instance._Coinlist[16].ToString();
					_PowerUpFullValue3.text=IAPAdapter.Instance._Coinlist[16].ToString();
				}
			}
	
		// Subscribed here and removed in OnDisable, so a hidden screen gets no ad-free callbacks
		// and re-enabling does not stack handlers.
		IAPAdapter.OnAdsFreeEvent+=cbOnAdsFree;
	}
	
	
	void cbOnAdsFree()
	{
			// Hides the ads-free tag on every item panel, whether or not FillCoinData had turned
			// it on.
			for(int i=0;i<_CoinPanelList.Count;i++)
			{
				_CoinPanelList[i].GetComponent<PurchaseableItem>().AdsFreeTag.SetActive(false);
			}
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		IAPAdapter.OnAdsFreeEvent-=cbOnAdsFree;
	}
	
	void FillCoinData()
	{
        for (int i = 0; i < _CoinPanelList.Count; i++)
        {
            // The data check runs once per panel. With _Currency null or holding fewer than 16
            // entries, the offline message is shown and the tab panel plus tab 0 content are
            // hidden; otherwise panel i is filled from IAPAdapter's lists at index i.
            if (IAPAdapter.Instance._Currency != null && IAPAdapter.Instance._Currency.Count >= 16)
            {
					noInternetConnection.SetActive(false);
					_DealsButtonPanel.SetActive(true);
						
					_OperatorBlngPanel.SetActive(false);
					string totalName= IAPAdapter.Instance._TitleName[i];
					// Titles drop every parenthesized part and then their last character. For
					// example, "100 Coins (App)" becomes "100 Coins " and then "100 Coins". A
					// title that is empty after stripping would make Remove throw.
					totalName=RemoveBetween(totalName,'(',')');
					totalName=totalName.Remove(totalName.Length-1);
							
					_CoinPanelList[i].GetComponent<PurchaseableItem>()._CoinsText.text = totalName;
                    _CoinPanelList[i].GetComponent<PurchaseableItem>()._CoinsValue.text = IAPAdapter.Instance._Coinlist[i].ToString();
                    _CoinPanelList[i].GetComponent<PurchaseableItem>()._CoinsPrice.text = IAPAdapter.Instance._Currency[i];
					string value="ADS FREE";

						// The ads-free tag is shown only for items whose _AdsFree text contains
						// "ADS FREE", and only while the saved ad-free preference is not 1; other
						// items keep their tag as it was.
						if(IAPAdapter.Instance._AdsFree[i].Contains(value))
						{
							if(SavedData.GetData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE)==1)
							{
								_CoinPanelList[i].GetComponent<PurchaseableItem>().AdsFreeTag.SetActive(false);
							}
							else
							{
								_CoinPanelList[i].GetComponent<PurchaseableItem>().AdsFreeTag.SetActive(true);
							}
						}
					
					string salevalue="SALE";
						// The sale tag is only ever switched on here, never off.
						if (IAPAdapter.Instance._SaleList[i].Contains(salevalue))
                    	{
							_CoinPanelList[i].GetComponent<PurchaseableItem>().SaleTag.SetActive(true);
						}
            }
            else
            {
					noInternetConnection.SetActive(true);
					_DealButtonsStates[0].SetActive(false);
					_DealsButtonPanel.SetActive(false);
            }
		}
	}
	private string RemoveBetween(string s, char begin, char end)
    {
        // Each delimiter is escaped with a backslash and joined by a lazy .*?, so each pair is
        // removed separately: "a(b)c(d)" gives "ac".
        Regex regex = new Regex(string.Format("\\{0}.*?\\{1}", begin, end));
        return regex.Replace(s, string.Empty);
    }
   
	void CreateDealsButtons()
        {

		
		// Each label yields one instantiated button, parented with worldPositionStays false so it
		// keeps the prefab's local layout, named after its label, and appended to
		// mButtonObjectList. All buttons start in unselected colors. One tab is then highlighted:
		// index 2 if the coin flag is set, index 1 if the diamond flag is set, otherwise index 0.
		// A flag is cleared once used, so a later opening falls back to tab 0.
		for(int i=0;i<_DealsButtonList.Count;i++)
		{
			GameObject tempCareerObj = (GameObject)GameObject.Instantiate(_DealsButtonPrefab);
			tempCareerObj.transform.SetParent(_DealsButtonPanel.transform, false);
			tempCareerObj.transform.localScale=(new Vector3(1,1,1));
			tempCareerObj.name = _DealsButtonList[i];
			tempCareerObj.GetComponentInChildren<Text>().text=_DealsButtonList[i];
	    	
			UnityEngine.UI.Button tempButton=tempCareerObj.GetComponent<UnityEngine.UI.Button>();
				// tempCareerObj is declared inside the loop, so each listener captures its own
				// button and reports that button's name.
				tempButton.onClick.AddListener(() => { OnDealsButtonsClicked(tempCareerObj.name); });
				
				ColorBlock tempColor=tempButton.colors;
				tempColor.normalColor=UnityEngine.Color.white;
	      		tempColor.normalColor = mDeActivateColor;
				
				tempColor.pressedColor = mDeActivatePressedColor;
				tempColor.highlightedColor=mDeActivateColor;
				tempColor.disabledColor=mDeActivateColor;
				
	      		tempButton.colors=tempColor;
				
				mButtonObjectList.Add(tempButton);
				
				// Checked on every iteration but acts only when the loop reaches the label at
				// index 2. Until then the coin flag stays set, which also keeps the default branch
				// below from highlighting tab 0.
				if(IAPAdapter.Instance.isCoinSelected)
				{
					if(_DealsButtonList.IndexOf(tempCareerObj.name)==2)
					{
					IAPAdapter.Instance.isCoinSelected=false;
					ColorBlock optionColor=mButtonObjectList[i].colors;
					optionColor.normalColor =mActivateColor;
					optionColor.pressedColor=mActivateColor;
					optionColor.highlightedColor =mActivateColor;
					optionColor.disabledColor=mActivateColor;
					mButtonObjectList[2].colors=optionColor;
					mButtonObjectList[2].GetComponentInChildren<Text>().color=mActivatedTextColor;
					
					_DealButtonsStates[2].SetActive(true);
					_DealButtonsStates[0].SetActive(false);
					_DealButtonsStates[1].SetActive(false);
					_DealsButtonPanel.SetActive(true);
					noInternetConnection.SetActive(false);
				}
				}
				
				if(IAPAdapter.Instance.isDiamondSelected)
				{
					
						if(_DealsButtonList.IndexOf(tempCareerObj.name)==1)
						{
							IAPAdapter.Instance.isDiamondSelected=false;
							ColorBlock optionColor=mButtonObjectList[i].colors;
							optionColor.normalColor =mActivateColor;
							optionColor.pressedColor=mActivateColor;
							optionColor.highlightedColor =mActivateColor;
							optionColor.disabledColor=mActivateColor;
							mButtonObjectList[1].colors=optionColor;
							mButtonObjectList[1].GetComponentInChildren<Text>().color=mActivatedTextColor;
							
							_DealButtonsStates[1].SetActive(true);
							_DealButtonsStates[0].SetActive(false);
							_DealButtonsStates[2].SetActive(false);
							_DealsButtonPanel.SetActive(true);
							noInternetConnection.SetActive(false);
						}
					
				}
				
				else if(!IAPAdapter.Instance.isDiamondSelected && !IAPAdapter.Instance.isCoinSelected)
				{
					if(_DealsButtonList.IndexOf(tempCareerObj.name)==0)
					{
						ColorBlock optionColor=mButtonObjectList[i].colors;
						optionColor.normalColor =mActivateColor;
						optionColor.pressedColor=mActivateColor;
						optionColor.highlightedColor =mActivateColor;
						optionColor.disabledColor=mActivateColor;
						mButtonObjectList[i].colors=optionColor;
						mButtonObjectList[i].GetComponentInChildren<Text>().color=mActivatedTextColor;
						
						_DealButtonsStates[0].SetActive(true);
						_DealsButtonPanel.SetActive(true);
						
					}
				}
				
				
		}
		}
		
	/// <summary>
	/// Logs the tab click, recolors every tab, then shows only the content panel at the clicked
	/// label's index. A name absent from _DealsButtonList gives IndexOf -1 and leaves the panels
	/// unchanged; duplicate labels all resolve to the first index.
	/// </summary>
	public void OnDealsButtonsClicked(string buttonName_)
	{
        //---- Added for analytics----//
		CommonAnalyticAdapter.Instance.LogEventWithParams("ST BT TabClick", new Dictionary<string, object>{{"Action", buttonName_}});
		//----end here-----//
			
		HandleColor(buttonName_);
				
		if(_DealsButtonList.IndexOf(buttonName_)==0)
		{
			_DealButtonsStates[0].SetActive(true);
			_DealButtonsStates[1].SetActive(false);
			_DealButtonsStates[2].SetActive(false);
		}
		
		else if(_DealsButtonList.IndexOf(buttonName_)==1)
		{
			_DealButtonsStates[1].SetActive(true);
			_DealButtonsStates[0].SetActive(false);
			_DealButtonsStates[2].SetActive(false);
		}
		else if(_DealsButtonList.IndexOf(buttonName_)==2)
		{
			_DealButtonsStates[2].SetActive(true);
			_DealButtonsStates[0].SetActive(false);
			_DealButtonsStates[1].SetActive(false);
		}
	}

	/// <summary>
	/// Matches buttons by GameObject name, which CreateDealsButtons set to the label. The match
	/// gets selected colors and light text, and every other button gets unselected colors and dark
	/// text, so exactly one tab looks selected when labels are unique.
	/// </summary>
	void HandleColor(string buttonName_)
	{
    	for(int i=0;i<mButtonObjectList.Count;i++)
      	{
			if(mButtonObjectList[i].gameObject.name==buttonName_)
        	{	
				ColorBlock tempColor=mButtonObjectList[i].colors;
	      		tempColor.normalColor = mActivateColor;
				
				tempColor.pressedColor = mActivatePressedColor;
				tempColor.highlightedColor=mActivateColor;
				tempColor.disabledColor=mActivateColor;
	      		mButtonObjectList[i].colors=tempColor;
				
				
				mButtonObjectList[i].GetComponentInChildren<Text>().color=mActivatedTextColor;
			}
			
			else 
			{
				ColorBlock tempColor=mButtonObjectList[i].colors;
	      		tempColor.normalColor =  mDeActivateColor;
				
				tempColor.pressedColor = mDeActivatePressedColor;
				tempColor.highlightedColor=mDeActivateColor;
				tempColor.disabledColor=mDeActivateColor;
	      		mButtonObjectList[i].colors=tempColor;
				
				//---edited for dealtab-----//
				mButtonObjectList[i].GetComponentInChildren<Text>().color=mDeActivatedTextColor;
				//----edited end here----//
			}
			
				
        }
    }
	
	
	 public override void SetEnterAnimation()
	{
		// Fires the Animator trigger named after initState.
		mAnimator.SetTrigger(initState.ToString());
	}
	
	public override void SetExitAnimation(NorraLio.GameStateMachine.StateInfo state_)
	{
		// The target is stored in StateController.CachedState before the Exit trigger fires, so it
		// is already recorded when the exit animation plays.
		NorraLio.GameStateMachine.StateController.Instance.CachedState = state_;
		mAnimator.SetTrigger(AnimationStates.Exit.ToString());
	}
    
	protected override NorraLio.GameStateMachine.StateInfo BackState()
	{
		// Coming back from HUD or Loading goes to SecondHome instead; any other previous state is
		// returned as is.
		if(NorraLio.GameStateMachine.StateController.Instance.PreviousState == UIScreenState.HUD || 
			NorraLio.GameStateMachine.StateController.Instance.PreviousState == UIScreenState.Loading)
		{
			return UIScreenState.SecondHome;
		}

		return NorraLio.GameStateMachine.StateController.Instance.PreviousState;
	}
	
	
	/// <summary>
	/// This handler and each purchase handler below call the CommonIAPAdapter method of the same
	/// name only when CheckForInternet passes; otherwise the no-internet popup is shown and nothing
	/// is bought.
	/// </summary>
	public void OnFirstCoinButtonClicked()
    {
		if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFirstCoinButtonClicked();
		}
    }

    public void OnSecondCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnSecondCoinButtonClicked();
		}
    }

    public void OnThirdCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnThirdCoinButtonClicked();
		}
    }

    public void OnFourthCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFourthCoinButtonClicked();
		}
    }

    public void OnFifthCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFifthCoinButtonClicked();
		}
    }

    public void OnSixthCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnSixthCoinButtonClicked();
		}
    }
	
	
	public void OnFirstDiamondButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFirstDiamondButtonClicked();
		}
    }

    public void OnSecondDiamondButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnSecondDiamondButtonClicked();
		}
    }


    public void OnThirdDiamondButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnThirdDiamondButtonClicked();
		}
    }


    public void OnFourthDiamondButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFourthDiamondButtonClicked();
		}
    }

    public void OnFifthDiamondCoinButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFifthDiamondCoinButtonClicked();
		}
    }

    public void OnSixthDiamondButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnSixthDiamondButtonClicked();
		}
    }


	public void OnFirstPowerUpButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFirstPowerUpButtonClicked();
		}
    }

    public void OnSecondPowerUpButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnSecondPowerUpButtonClicked();
		}
    }

    public void OnThirdPowerUpButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnThirdPowerUpButtonClicked();
		}
    }

    public void OnFourthPowerUpButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFourthPowerUpButtonClicked();
		}
    }

    public void OnFullPowerUpButtonClicked()
    {
        if(CheckForInternet())
		{
			CommonIAPAdapter.Instance.OnFullPowerUpButtonClicked();
		}
    }
	
	//--addded wait popup----//
	public void PleaseWaitPopupCalled()
	{
		// Shows the in-app wait popup titled Please Wait...; its callback Result closes it only on
		// option -1.
		GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupWaitInapp", Result, false)as GenericPopup;
		popup.TitleText="Please Wait...";
		
	}
	
	void Result(int option_)
	{
		if (option_ == -1)
		{
			PopupManager.Instance.HidePopup();
		}
	}
	
	//-----internet check-----------//
	
	
	InternetReachabilityVerifier internetcheck;
     /// <summary>
     /// Looks up the InternetReachabilityVerifier once and caches it in internetcheck, so the scene
     /// must contain one. Only the NetVerified status counts as online; any other status shows the
     /// no-internet popup and returns false.
     /// </summary>
     private bool CheckForInternet()
	{
		if(internetcheck==null) 
		{
			internetcheck=FindObjectOfType(typeof (InternetReachabilityVerifier)) as InternetReachabilityVerifier;
		}
		
		if (internetcheck.status == InternetReachabilityVerifier.Status.NetVerified)
		{
			return true;
		}

		else
		{
			PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternetAtinapp, true);

			return false;
		}
	}
	
	public void ResultNoInternetAtinapp(int _Options)
	{
			// Closes the popup on option 1 or -1; any other option leaves it open.
			if (_Options == 1||_Options == -1)
		{
			PopupManager.Instance.HidePopup();
			
		}
	}
	
	/// <summary>
	/// Coroutine that shows a Purchase Disabled wait popup and hides it after two seconds; it runs
	/// only when started with StartCoroutine.
	/// </summary>
	IEnumerator CanceledByUserAtNointernet()
	{
		GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupWaitInapp", Result, true)as GenericPopup;
		popup.TitleText="Purchase Disabled";
		
		yield return new WaitForSeconds(2);
		
		PopupManager.Instance.HidePopup();
	}
	
	
	//---added  for wathvideo to gain diamond----//
	 public void OnGetDiamondClicked()
    {
        // Offers a one-unit diamond gift; ResultBonusDimondGiftPopup handles the popup's buttons.
        BonusDimondGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusDimondGift", ResultBonusDimondGiftPopup, true)as BonusDimondGiftPopup;
        popup.DimondGift(1);
    }

    public void OnGetPowerUpClicked()
    {
        BonusPowerGift();
    }


    void ResultBonusDimondGiftPopup(int result_)
    {
        // Option 1 closes the offer, then plays the diamond reward ad when PokktAdapter reports
        // one available, or otherwise shows a No Ads Available popup. Options 2 and -1 just close
        // the popup.
        if (result_ == 1)
        {
            PopupManager.Instance.HidePopup();

            if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
            {
                GenericPopup ConfirmationPopUp = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
                ConfirmationPopUp.BodyText = "No Ads Available In Inventory";
            }
            else
            {
                PokktAdapter.Instance.ShowRewardDimondAd();
                PopupManager.Instance.HidePopup();
            }
        }

        else if (result_ == 2 || result_ == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }

    public void ResultNoInternet(int _Options)
	{
			if (_Options == 1||_Options == -1)
		{
			PopupManager.Instance.HidePopup();
			
		}
	}

    void BonusPowerGift()
    {
            // The int overload of Random.Range excludes its upper bound, so the draw is 1 to 4,
            // and each value picks one reward type. It is stored in the static
            // UISecondHome.RandPowerGiftPopup so ResultBonusPowerGiftPopup can log which reward
            // was declined.
            UISecondHome.RandPowerGiftPopup = UnityEngine.Random.Range(1, 5);

            if (UISecondHome.RandPowerGiftPopup == 1)
            {
                BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Pricision);
                popup.BonusGift(1);
            }

            else if (UISecondHome.RandPowerGiftPopup == 2)
            {
                BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Target);
                popup.BonusGift(1);
            }

            else if (UISecondHome.RandPowerGiftPopup == 3)
            {
                BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Reload);
                popup.BonusGift(1);
            }

            else if (UISecondHome.RandPowerGiftPopup == 4)
            {
                BonusPowerGiftPopup popup = PopupManager.Instance.ShowPopup("PfBonusPowerGift", ResultBonusPowerGiftPopup, true) as BonusPowerGiftPopup;
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.SlowTime);
                popup.BonusGift(1);
            }

    }

    /// <summary>
    /// Option 1 plays the rewarded ad when available, using the same availability flag as the
    /// diamond offer. Options 2 and -1 log a Watch video cancel event naming the reward held in
    /// RandPowerGiftPopup (a value of 3 logs Reload), then close the popup.
    /// </summary>
    public void ResultBonusPowerGiftPopup(int pOption)
    {
        if (pOption == 1)
        {
            PopupManager.Instance.HidePopup();
           
            if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
            {
                GenericPopup ConfirmationPopUp = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
                ConfirmationPopUp.BodyText = "No Ads Available In Inventory";

                
            }
            else
            {
                PokktAdapter.Instance.ShowRewardedAd();
                PopupManager.Instance.HidePopup();
            }
        }

        else if (pOption == 2 || pOption == -1)
        {
            if (UISecondHome.RandPowerGiftPopup == 1)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> { { "Pop_Up", "PowerUp"}, { "Action", "Watch video cancel" }, { "Reward", "Precision" }, { "Amount", 1} });
            }

            if (UISecondHome.RandPowerGiftPopup == 2)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> { { "Pop_Up", "PowerUp"}, { "Action", "Watch video cancel" }, { "Reward", "Target" }, { "Amount", 1} });
            }

            if (UISecondHome.RandPowerGiftPopup == 3)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> { { "Pop_Up", "PowerUp"}, { "Action", "Watch video cancel" }, { "Reward", "Reload" }, { "Amount", 1} });
            }

            if (UISecondHome.RandPowerGiftPopup == 4)
            {
                CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> { { "Pop_Up", "PowerUp"}, { "Action", "Watch video cancel" }, { "Reward", "Slowtime" }, { "Amount", 1} });
            }

            PopupManager.Instance.HidePopup();
        }
    }

}
