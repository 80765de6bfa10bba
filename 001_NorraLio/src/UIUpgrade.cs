/*
 * Builds the character upgrade screen. It creates one button per upgrade of the current role and
 * sub-role, and adds a stats panel, a buy panel and an instantiated 3D object whose focus point
 * follows the selection. For the first character, Start builds the buttons at once; for any other
 * character the stats panel stays hidden until the character-download event arrives and
 * charDownloadCompleteForUpgrade builds them. Clicking a button selects it, recolors all buttons,
 * previews its stat gain, opens the buy panel and refocuses the 3D view, and clicking it again
 * undoes all of that. mCurrSelectedButtonIndex, with -1 meaning nothing selected, is the state
 * shared by these paths and by the pause handler.
 */
using NorraLio.GameStateMachine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIUpgrade : UIScreen 
{

	

	[SerializeField]private GameObject _UpgradeButtonPrefab;
	[SerializeField]private GameObject _ButtonParent;
	[SerializeField]private GameObject _ButtonScrollParent;

	/// <summary>
	/// Filled in upgrade order by LoadButtons, so position i matches upgrade index i in
	/// CharUpgradeManager and in each button's click listener; HandleFTUE, HandleColor and the
	/// click handler index into it on that basis.
	/// </summary>
	private List<Button>mButtonObjectList = new List<Button>();
	public List<Button> ButtonObjectList
	{
		get
		{
			return this.mButtonObjectList;
		}
		set
		{
			this.mButtonObjectList = value;
		}
	}

	/// <summary>
	/// Selected buttons use the dark fill with light text and unselected ones the light fill with
	/// dark text; each pressed variant keeps the same RGB with alpha lowered from 255 to 200.
	/// </summary>
	private Color32 mActivateColor = new Color32(76,94,104,255);
	private Color32 mDeActivateColor = new Color32(238,233,201,255);
	private Color32 mActivatePressedColor = new Color32(76,94,104,200);
	private Color32 mDeActivatePressedColor = new Color32(238,233,201,200);

	private Color32 mActivatedTextColor = new Color32(202,196,170,255);
	private Color32 mDeActivatedTextColor = new Color32(50,50,50,255);

	/// <summary>
	/// Index of the selected upgrade button, or -1 when none is selected; OnUpgradeButtonsClicked
	/// compares against it to tell a new selection from a second click on the same button.
	/// </summary>
	private int mCurrSelectedButtonIndex = -1;

	private Animator mAnimator;
	/// <summary>
	/// Separate from mAnimator: OnUpgradeButtonsClicked drives this one with the In and Inout
	/// parameters, while the enter and exit triggers go to the Animator on this object.
	/// </summary>
	public Animator anim;

	/// <summary>
	/// Scratch copies of the button prefab's local transform, captured and reapplied for each
	/// spawned button in LoadButtons.
	/// </summary>
	private Vector3 mPosContainer ;
	private Vector3 mScaleContainer ;
	private Quaternion mRotContainer ;

	[SerializeField]private GameObject _ExtraCanvas3DObjectPrefab;
	private GameObject mExtraCanvas3DObjectReference;

	private StatsScreenHandler mStatScreenHandlerRef;
	private UIUpgradeGroup mUIUpgradeGropuRef;
	private ThreeDUIHandler mThreeDUIHandlerRef;

	private int mTotalNoofUpgrades;

	public GameObject statsPanRef;

	[SerializeField]private GameObject _FTUEUpgradePrefab;
	private GameObject mFTUEUpgradeObjRef;
	public GameObject FTUEUpgradeObjRef
	{
		get
		{
			return this.mFTUEUpgradeObjRef;	
		}
		set
		{
			this.mFTUEUpgradeObjRef = value;
		}
	}

	[SerializeField]float mEmissionAnimValue;
	public float EmissionAnimValue{
		get
		{
			return this.mEmissionAnimValue;
	}
		set
		{
			this.mEmissionAnimValue = value;

		}
	}
		DG.Tweening.Sequence mEmissionTweeenSeq;
		DG.Tweening.Tween mEmissionTweeen;
		[SerializeField]Color _EmissionColor;

	// Use this for initialization
	void Start () {
		CommonAnalyticAdapter.Instance.LogEventWithParams("UP SC Upgrades", null);

		// For the first character the buttons and stats are built right away; for any other
		// character they are built in charDownloadCompleteForUpgrade once the download event
		// fires, so the else branch only hides the stats panel, creates the 3D object and plays
		// the enter animation.
		if (CharDBManager.Instance.isFirstChar ()) {
			LoadButtons ();
			Instantiate3DObject ();
		
			mAnimator = GetComponent<Animator> ();
			SetEnterAnimation ();

			mStatScreenHandlerRef = GetComponentInChildren<StatsScreenHandler> ();
			mUIUpgradeGropuRef = GetComponentInChildren<UIUpgradeGroup> ();
			// The buy panel starts hidden and is shown only by ShowBuyButtonUI once a button gets
			// selected.
			mUIUpgradeGropuRef.gameObject.SetActive (false);

			mStatScreenHandlerRef.LoadUpgradeRequiredButtonImage ();
		} else {
			statsPanRef.SetActive (false);
			Instantiate3DObject ();
		
			mAnimator = GetComponent<Animator> ();
			SetEnterAnimation ();
		}

		// In the first-character path this runs after the buttons exist, since HandleFTUE disables
		// every button in mButtonObjectList except the recommended one; in the other path the list
		// may still be empty here.
		if (ChapterDBManager.Instance.ISFTUE ()) {
			HandleFTUE ();	
		}
	}

	private void HandleFTUE()
	{
		mFTUEUpgradeObjRef = Instantiate (_FTUEUpgradePrefab);
		mFTUEUpgradeObjRef.GetComponent<FTUEUpgrade> ().UpdateFTUE ();

		// The recommended stat comes from fixed arguments (0, 0, 1, 0). The loop checks every
		// upgrade's stat at level 0 and keeps the last matching index. If none matches, the index
		// stays -1 and the second loop disables every button. Example: with upgrade stats
		// [GUN_POWER, GUN_ZOOM, GUN_CLIPSIZE] and GUN_ZOOM recommended, only button 1 stays
		// interactable.
		CharDBManager.Stats recommendationElement = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement (0, 0, 1, 0);
		int currentSelectionForUpgrade = -1;
		for (int i = 0; i < CharUpgradeManager.Instance.getNoOfUpgrades (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole); ++i) {
			CharDBManager.Stats whichStat = (CharDBManager.Stats)CharUpgradeManager.Instance.getItemUpgradeWhichStat(CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,i,0);
			if (whichStat == recommendationElement) {
				currentSelectionForUpgrade = i;
			}
		}



		for (int i = 0; i < mButtonObjectList.Count; ++i) {
			if (currentSelectionForUpgrade == i) {
				mButtonObjectList [i].interactable = true;
			} else {
				mButtonObjectList [i].interactable = false;
			}
		}
	}


	public override void Update()
	{
		base.Update ();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Both events are static, so the handlers are added on enable and removed on disable;
		// removing them keeps the static events from calling into a disabled or destroyed screen.
		CharDBManager.charDownloadEventReceiver+= charDownloadCompleteForUpgrade;
		InterruptHandler.OnApplicationPauseEvent += CbOnApplicationPause;
	}

	protected override void OnDisable()
	{
		base.OnDisable ();
		CharDBManager.charDownloadEventReceiver-=charDownloadCompleteForUpgrade;
		InterruptHandler.OnApplicationPauseEvent -= CbOnApplicationPause;
	}

	/// <summary>
	/// Ignores role and subRole and reads the current role from CharDBManager instead. It does
	/// nothing for the first character, whose buttons Start already built, so they are not built
	/// again here.
	/// </summary>
	public void charDownloadCompleteForUpgrade (int role,int subRole)
	{
		if (!CharDBManager.Instance.isFirstChar ()) {
			LoadButtons ();
			statsPanRef.SetActive (true);

			mStatScreenHandlerRef = GetComponentInChildren<StatsScreenHandler> ();
			mUIUpgradeGropuRef = GetComponentInChildren<UIUpgradeGroup> ();
			mUIUpgradeGropuRef.gameObject.SetActive (false);
		
			statsPanRef.GetComponent<StatsScreenHandler> ().UpdateStatsPanel (CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);

			mStatScreenHandlerRef.LoadUpgradeRequiredButtonImage ();
		}
	}

	private void LoadButtons()
	{
		mTotalNoofUpgrades = CharUpgradeManager.Instance.getNoOfUpgrades(CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole);

		// The scroll parent's width becomes 2048 minus 341 per upgrade, keeping its existing
		// height; with 4 upgrades that is 2048 - 1364 = 684.
		float buttonWidth = 341f;
		float totalButtonSize = 2048f - (mTotalNoofUpgrades*buttonWidth);

		_ButtonScrollParent.GetComponent<RectTransform>().sizeDelta = new Vector2 (totalButtonSize, _ButtonScrollParent.GetComponent<RectTransform>().sizeDelta.y);

		for (int i = 0; i < mTotalNoofUpgrades; ++i) {
		
			// The prefab's local position, rotation and scale are reapplied after reparenting,
			// because setting transform.parent keeps the world transform; this gives each button
			// the prefab's layout relative to _ButtonParent.
			mPosContainer = _UpgradeButtonPrefab.GetComponent<RectTransform>().localPosition;
			mRotContainer = _UpgradeButtonPrefab.GetComponent<RectTransform>().localRotation;
			mScaleContainer = _UpgradeButtonPrefab.GetComponent<RectTransform>().localScale;

			GameObject temp = Instantiate (_UpgradeButtonPrefab, _UpgradeButtonPrefab.transform.position,Quaternion.identity) as GameObject;
		
			temp.transform.parent = _ButtonParent.transform;
			temp.GetComponent<RectTransform>().localPosition = mPosContainer;
			temp.GetComponent<RectTransform>().localRotation = mRotContainer;
			temp.GetComponent<RectTransform>().localScale = mScaleContainer;

			temp.name = CharUpgradeManager.Instance.getUpgradeName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
			temp.GetComponentInChildren<Text> ().text = CharUpgradeManager.Instance.getUpgradeName (CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
			Button tempButton = temp.GetComponentInChildren<Button> ();
			// Copying i into a per-iteration local gives each listener its own index; a lambda in
			// a for loop otherwise captures the one shared loop variable, and every button would
			// report mTotalNoofUpgrades.
			int tempUpgraeLevel = i;
			tempButton.onClick.AddListener (()=>OnUpgradeButtonsClicked(tempUpgraeLevel));

			// Every new button starts in the unselected color scheme; HandleColor later switches
			// one of them to the selected scheme.
			ColorBlock cb = tempButton.colors;
			cb.normalColor = Color.white;
			cb.normalColor = mDeActivateColor;
			cb.pressedColor = mDeActivatePressedColor;
			cb.highlightedColor = mDeActivateColor;
			cb.disabledColor = mDeActivatePressedColor;

			tempButton.colors = cb;
			mButtonObjectList.Add (tempButton);
		}
	
	}

	public void OnUpgradeButtonsClicked(int buttonIndex_)
	{
		anim.SetInteger ("In", 1);
		anim.SetTrigger ("Inout");
		// callOnce is reset on every click, whether the click selects or deselects.
		mUIUpgradeGropuRef.callOnce = false;
		// A click on a different button, or on any button while nothing is selected, selects it; a
		// second click on the selected button clears the selection with -1, which every helper
		// treats as nothing selected. Example: clicks on 2, 2, 3 give selections 2, -1, 3.
		if (mCurrSelectedButtonIndex == -1 || mCurrSelectedButtonIndex != buttonIndex_) {
		
			mCurrSelectedButtonIndex = buttonIndex_;
			HandleColor (buttonIndex_);
			HandleUpgradeStat (buttonIndex_);
			ShowBuyButtonUI (buttonIndex_);
			RotateCamera (buttonIndex_);

			HandleAnalytics (buttonIndex_);

			// During FTUE the chosen button is locked and put back in the unselected colors right
			// after HandleColor marked it selected, so this upgrade cannot be clicked again to
			// deselect it.
			if (ChapterDBManager.Instance.ISFTUE ()) {
				mFTUEUpgradeObjRef.GetComponent<FTUEUpgrade> ().OnActionComplete ();
				mButtonObjectList [buttonIndex_].interactable = false;

				ColorBlock cb = mButtonObjectList [buttonIndex_].colors;
				cb.normalColor = mDeActivateColor;
				cb.pressedColor = mDeActivatePressedColor;
				cb.highlightedColor = mDeActivateColor;
				cb.disabledColor = mDeActivatePressedColor;

				mButtonObjectList [buttonIndex_].colors = cb;
				mButtonObjectList [buttonIndex_].GetComponentInChildren<Text> ().color = mDeActivatedTextColor;
			}
		} else if (mCurrSelectedButtonIndex == buttonIndex_) {
			mCurrSelectedButtonIndex = -1;
			HandleColor (-1);
			HandleUpgradeStat (-1);
			HideBuyButtonUI ();
			RotateCamera (-1);
		}
	
	}

	void HandleAnalytics(int buttonIndex_)
	{
		string upgradeName_ = CharUpgradeManager.Instance.getUpgradeName(CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,buttonIndex_);
        // Needs the stats handler's required-condition list to have an entry at this index, and
        // the cost string for the current level must parse as an int, or int.Parse throws before
        // the event is logged.
        string wasRequired_ = mStatScreenHandlerRef.upgradeButtonRequiredConditionList[buttonIndex_].ToString();
		int currentLevel_ = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,buttonIndex_);
		int cost_ = int.Parse(CharUpgradeManager.Instance.getUpgradeCostInCoins (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,buttonIndex_,currentLevel_));
		int currentBalance = CurrencyManager.Instance.CurrentIngameCurrency;
		CommonAnalyticAdapter.Instance.LogEventWithParams("UP BT TabClick", new Dictionary<string, object>() {{"Action",upgradeName_}, {"WasRequired",wasRequired_}, {"User_Level",XPManager.Instance.GetLevelNo()},{"Currency_ID","Coins"},{"Currency_value",cost_},{"Account_Balance",currentBalance}});
	}

	private void HandleVoiceOverSound(int index_)
	{
		CharDBManager.Stats whichStat = (CharDBManager.Stats)CharUpgradeManager.Instance.getItemUpgradeWhichStat(CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,index_,0);
		switch (whichStat) {
		case CharDBManager.Stats.GUN_POWER:
			SoundManager.Instance.PlayVoiceOverSound (SoundManager.VOICEOVER.Gun_Check, false, 1f);
			break;

		case CharDBManager.Stats.GUN_ZOOM:
			SoundManager.Instance.PlayVoiceOverSound (SoundManager.VOICEOVER.Goggle_Check, false, 1f);
			break;

		case CharDBManager.Stats.GUN_STABILITY:
			SoundManager.Instance.PlayVoiceOverSound (SoundManager.VOICEOVER.Bracelet_Check, false, 1f);
			break;

		case CharDBManager.Stats.GUN_CLIPSIZE:
			SoundManager.Instance.PlayVoiceOverSound (SoundManager.VOICEOVER.Armor_Check, false, 1f);
			break;


		}
	}

	/// <summary>
	/// Paints the button at buttonIndex in the selected scheme and every other button in the
	/// unselected one; -1 matches no index, so it resets all buttons.
	/// </summary>
	void HandleColor(int buttonIndex)
	{
		for (int i = 0; i < mButtonObjectList.Count; ++i) {
			if (i == buttonIndex) {

				ColorBlock cb = mButtonObjectList[i].colors;
				cb.normalColor = mActivateColor;
				cb.pressedColor = mActivatePressedColor;
				cb.highlightedColor = mActivateColor;
				cb.disabledColor = mDeActivatePressedColor;

				mButtonObjectList [i].colors = cb;
				mButtonObjectList [i].GetComponentInChildren<Text> ().color = mActivatedTextColor;
			} else {
				
				ColorBlock cb = mButtonObjectList[i].colors;

				cb.normalColor = mDeActivateColor;
				cb.pressedColor = mDeActivatePressedColor;
				cb.highlightedColor = mDeActivateColor;
				cb.disabledColor = mDeActivatePressedColor;

				mButtonObjectList [i].colors = cb;
				mButtonObjectList [i].GetComponentInChildren<Text> ().color = mDeActivatedTextColor;
			}
		}
	}

	void ShowBuyButtonUI(int buttonIndex_)
	{
		
		mUIUpgradeGropuRef.gameObject.SetActive (true);
		mUIUpgradeGropuRef.ShowBuyUI (buttonIndex_);
	}

	void HideBuyButtonUI()
	{
		// Hides the board content before deactivating the group object.
		mUIUpgradeGropuRef.HideBoard ();
		mUIUpgradeGropuRef.gameObject.SetActive (false);
	}

	override public void SetEnterAnimation()
	{
		mAnimator.SetTrigger (_EnterAnimationType.ToString ());
		mAnimator.SetTrigger(mTriggerEnter);
	}

	override public void SetExitAnimation(StateInfo state_)
	{
		if (ChapterDBManager.Instance.IsFromMissionSelction) {
			ChapterDBManager.Instance.IsFromMissionSelction = false;
		}
		// Tears down the 3D object and the buy panel, then caches the destination state and fires
		// the exit triggers. The null check covers a screen whose buy panel reference was never
		// set because the buttons were never built.
		Destroy3DObject ();
		if (mUIUpgradeGropuRef != null) {
			HideBuyButtonUI ();
		}
		StateController.Instance.CachedState = state_;

		mAnimator.SetTrigger(_ExitAnimationType.ToString());
		mAnimator.SetTrigger(mTriggerExit);
	}


	void Instantiate3DObject()
	{
		mExtraCanvas3DObjectReference = Instantiate(_ExtraCanvas3DObjectPrefab,_ExtraCanvas3DObjectPrefab.transform.position,_ExtraCanvas3DObjectPrefab.transform.rotation) as GameObject;
		mThreeDUIHandlerRef = mExtraCanvas3DObjectReference.GetComponent<ThreeDUIHandler> ();
	}

	void Destroy3DObject()
	{
		GameHeroManager.Instance.GetBackToOriginalParent (false);
		Destroy (mExtraCanvas3DObjectReference);
	}

	/// <summary>
	/// Routes one stat to its slot on the stats handler; the upgrade amount goes through only when
	/// updateUpgradeBar is true, otherwise 0 with false. Stats without a case are ignored.
	/// </summary>
	public void UpdateStatPanel(CharDBManager.Stats statsType_,float amt_ = 0f,bool updateUpgradeBar = false)
	{
		switch (statsType_) {
		case CharDBManager.Stats.GUN_POWER:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdatePowerSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_,true);
			} else {
				mStatScreenHandlerRef.UpdatePowerSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f, false);
			}
			break;

		case CharDBManager.Stats.GUN_RANGE:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdateRangeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_,true);
			} else {
				mStatScreenHandlerRef.UpdateRangeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f, false);
			}
			break;

		case CharDBManager.Stats.GUN_ZOOM:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdateZoomSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_,true);
			} else {
				mStatScreenHandlerRef.UpdateZoomSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f, false);
			}
			break;

		case CharDBManager.Stats.GUN_STABILITY:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdateStabilitySlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_, true);
			} else {
				mStatScreenHandlerRef.UpdateStabilitySlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f,false);
			}
			break;

		case CharDBManager.Stats.GUN_CLIPSIZE:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdateclipSizeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_, true);
			} else {
				mStatScreenHandlerRef.UpdateclipSizeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f,false);
			}
			break;
		case CharDBManager.Stats.GUN_MELEE_POWER:
			if (updateUpgradeBar) {
				mStatScreenHandlerRef.UpdateMeleeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,amt_, true);
			} else {
				mStatScreenHandlerRef.UpdateMeleeSlot (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0f,false);
			}
			break;
		}

	}

	public void HandleUpgradeStat(int index_)
	{
		int itemLevel_ = 0;
		CharDBManager.Stats type_ = CharDBManager.Stats.GUN_CLIPSIZE;
		float upgradeValue_ = 0f;
		bool isMaxLevel = false;
		// With -1 or a maxed upgrade, type_ keeps its GUN_CLIPSIZE default, but the loop's guard
		// stops it from being used, so every slot is cleared.
		if (index_ != -1) {
			isMaxLevel = CharUpgradeManager.Instance.isItemMaxUpgradeLevelReached (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,index_);
		}
		if (index_ != -1 && !isMaxLevel) {
			itemLevel_ = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,index_);
			type_ = (CharDBManager.Stats)CharUpgradeManager.Instance.getItemUpgradeWhichStat (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,index_,itemLevel_);
			upgradeValue_ = CharUpgradeManager.Instance.getItemUpgradeStatValue (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,index_,itemLevel_);
		} 
		// Walks stat values 0 through 5 cast to CharDBManager.Stats. The selected upgrade's stat
		// gets its upgrade amount with the bar flag set, and every other stat gets 0 with the flag
		// cleared. Example: a level-2 upgrade on stat 1 previews slot 1 and clears slots 0 and 2
		// to 5.
		for(int i = 0;i < 6;i++)
		{
			if ((int)type_== i && index_!= -1 && !isMaxLevel) {
				UpdateStatPanel (type_, upgradeValue_, true);
			} else {
				UpdateStatPanel ((CharDBManager.Stats)i,0f,false);
			}
		}
	}

	void RotateCamera(int index_)
	{
		mThreeDUIHandlerRef.SetCurrentFocuspoint (index_);
	}

	public void UpdateAll3DUpgradeModel()
	{
		mThreeDUIHandlerRef.UpdateAll3DModelUpgrade (true);
	}

	/// <summary>
	/// Returns null in FTUE, and also when the screen was opened from mission selection, where the
	/// quit popup decides where to go instead; otherwise the back target is SecondHome.
	/// </summary>
	protected override StateInfo BackState()
	{
		if (ChapterDBManager.Instance.ISFTUE ()) {
			return null;
		}
		if (ChapterDBManager.Instance.IsFromMissionSelction) {
			HandleFromMissionSelctionBackButton ();
			return null;
		}
		return UIScreenState.SecondHome;
	}

	void HandleFromMissionSelctionBackButton()
	{
		NorraLio.Popup.GenericPopup tempPopupRef = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfPopupQuit", QuitPopUpAction, true) as NorraLio.Popup.GenericPopup;
		tempPopupRef.TitleText = "Do you want to go \n mission selection screen?";
	}

	/// <summary>
	/// YES exits to SecondHome. NO saves the current chapter, mission index and mission as the
	/// previously played ones and exits to MissionSelection. CANCEL only closes the popup, and any
	/// other value does nothing.
	/// </summary>
	public void QuitPopUpAction(int result_)
	{
		if (result_ == (int)NorraLio.Popup.PopupOptions.YES) {
			SetExitAnimation (UIScreenState.SecondHome);
			NorraLio.Popup.PopupManager.Instance.HidePopup ();
		} else if(result_ == (int)NorraLio.Popup.PopupOptions.NO) {
			ChapterDBManager.Instance.PreviousPlayedChapter = ChapterDBManager.Instance.currentChapter;
			ChapterDBManager.Instance.PreviousPlayedMissionType = ChapterDBManager.Instance.currentMissionIndex;
			ChapterDBManager.Instance.PreviousPlayedMissionNo = ChapterDBManager.Instance.currentMission;
			SetExitAnimation (UIScreenState.MissionSelection);
			NorraLio.Popup.PopupManager.Instance.HidePopup ();
		} else if(result_ == (int)NorraLio.Popup.PopupOptions.CANCEL) {
			NorraLio.Popup.PopupManager.Instance.HidePopup ();
		}
	}

	public void CbOnApplicationPause(bool paused)
	{
		if(paused)
		{
			// Clears the selection the same way a second click on the selected button does; the
			// null checks skip it when the buy panel and stats panel were never set up, and FTUE
			// is left untouched.
			if (!ChapterDBManager.Instance.ISFTUE () && mUIUpgradeGropuRef != null && mStatScreenHandlerRef != null) {
				mCurrSelectedButtonIndex = -1;
				HandleColor (-1);
				HandleUpgradeStat (-1);
				HideBuyButtonUI ();
				RotateCamera (-1);
			}
		}
	}

	/// <summary>
	/// Removes the FTUE overlay before leaving for MissionSelection.
	/// </summary>
	public void FTUELoadMissionSelection()
	{
		Destroy (mFTUEUpgradeObjRef);
		SetExitAnimation (UIScreenState.MissionSelection);
	}

	public void HandleUpgradeGlow(int upgradeIndex_)
	{
	}

	void HandleEmissionTweenComplete()
	{
	}

	public void HandleRequiredStatSlot()
	{
		// Acts only when the stats handler reports that the screen was reached from mission
		// selection.
		if (mStatScreenHandlerRef.IsFromMissionSelection ()) {
			mStatScreenHandlerRef.HandleRequiredSlot ();
			mStatScreenHandlerRef.HandleButtonRequired();
		}
	}
}
