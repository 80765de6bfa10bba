/*
 * Runs a character-selection screen for the role held in CharDBManager.mCurrentRoleSelectedTemp.
 * Start creates one button per subrole, spawns a separate 3D display object and hides the buy
 * panel. The first Update then picks the initial character through the normal, new-character or
 * FTUE path. Picking a character either initializes it at once through GameHeroManager and the 3D
 * handler, or starts a download coroutine and leaves charDownloadComplete to show the buy panel.
 * Leaving goes through SetExitAnimation, which prepares the hero, destroys the 3D object and
 * caches the target state.
 */
using System;
using System.Collections.Generic;
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;
using NorraLio.Popup;

public class UIRolePolice : UIScreen
{
    /// <summary>
    /// Taken from this GameObject in Start and used for both the enter trigger and the Exit
    /// trigger.
    /// </summary>
    private Animator mAnimator;
    [SerializeField]
    private ScrollRect scrollrect;
    [SerializeField]
    private GameObject _ButtonPanel;
    [SerializeField]
    private GameObject _CareerButtonPrefab;
    [SerializeField]
    private GameObject _Equipped;
    [SerializeField]
    private StatsScreenHandler _StatScreenHandlerRef;
    [SerializeField]
    private Text _CurrentRoleName;
    /// <summary>
    /// Threshold for the scroll behaviour in CreateButtons: more buttons than this makes the list
    /// elastic, otherwise it is clamped.
    /// </summary>
    [SerializeField]
    private int _CountChar;

    /// <summary>
    /// Found among the children in Start and kept hidden until BuyButtonUI shows it for a selected
    /// character.
    /// </summary>
    private UICareerSelection _BuyButtonPanel;

    [SerializeField]
    private GameObject _ExtraCanvas3DObjectPrefab;

    private GameObject mExtraCanvas3DObjectReference;

    [SerializeField]
    private GameObject _FTUECharacterPrefab;

    private GameObject mFTUECharacterRef;

    /// <summary>
    /// Makes the character setup in Update run only once, on the first frame after Start has built
    /// the buttons and the 3D handler.
    /// </summary>
    private bool mIsCharInit;

    public GameObject FTUECharacterRef
    {
        get { return mFTUECharacterRef; }
        set { mFTUECharacterRef = value; }
    }

    /// <summary>
    /// Names of the current role's subroles in subrole order. A name's index here is also its
    /// subrole index and its index in mButtonObjectList.
    /// </summary>
    private List<string> mCareerButtonList = new List<string>();
    private List<Button> mButtonObjectList = new List<Button>();

    /// <summary>
    /// The selected button uses the activate colours with light text, and every other button uses
    /// the deactivate colours with dark text. The pressed variants differ only in alpha, 200
    /// instead of 255.
    /// </summary>
    private Color32 mActivateColor = new Color32(76, 94, 104, 255);
    private Color32 mDeActivateColor = new Color32(202, 196, 170, 255);
    private Color32 mActivatePressedColor = new Color32(76, 94, 104, 200);
    private Color32 mDeActivatePressedColor = new Color32(202, 196, 170, 200);
    private Color32 mActivatedTextColor = new Color32(202, 196, 170, 255);
    private Color32 mDeActivatedTextColor = new Color32(50, 50, 50, 255);

    private ThreeDUIHandler mThreeDUIHandlerRef;

    /// <summary>
    /// Static, so the last chosen name outlives this screen instance. OnCareerButtonsClicked
    /// ignores a click on this same name, and charDownloadComplete uses it to pick the buy panel.
    /// </summary>
    private static string buttonCharacterClicked;

    private void Start()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("CS SC Character Selection", null);

        // In the new-character flow the screen shows NewCharRole, so the temp role is overwritten
        // before the buttons are built from it.
        if (CharDBManager.isNewCharFlow)
        {
            Debug.Log(" ufyeroiyroryewryw ");
            CharDBManager.Instance.mCurrentRoleSelectedTemp = CharDBManager.Instance.NewCharRole;
        }

        for (int i = 0; i < CharDBManager.Instance.getNoOfSubRoles(CharDBManager.Instance.mCurrentRoleSelectedTemp); i++)
        {
            mCareerButtonList.Add(CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, i));
        }
        // Buttons have to exist before Update's character setup, which indexes mButtonObjectList
        // and mCareerButtonList.
        CreateButtons();

        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();

        _BuyButtonPanel = GetComponentInChildren<UICareerSelection>();
        _BuyButtonPanel.gameObject.SetActive(false);
        // mThreeDUIHandlerRef is set here, before any Update, so initCharOnRoleScreen and
        // HandleFTUE can use it.
        Instantiate3DObject();
    }

    public override void Update()
    {
        base.Update();
        if (!mIsCharInit)
        {
            mIsCharInit = true;
            // Outside FTUE the normal setup runs; inside FTUE, HandleFTUE chooses between that
            // setup and a forced first pick.
            if (!ChapterDBManager.Instance.ISFTUE())
            {
                initCharOnRoleScreen();
            }
            else
            {
                HandleFTUE();
            }
        }
    }

    void HandleFTUE()
    {
        mFTUECharacterRef = Instantiate(_FTUECharacterPrefab) as GameObject;
        // If role 1 subrole 0 already has availability state 1, the normal setup runs and then
        // every button is locked. Otherwise that character is preselected, the stats panel is
        // hidden, and only the first button stays clickable until the click that
        // OnCareerButtonsClicked handles.
        if (ISFTUECharAlreadyBuy())
        {
            initCharOnRoleScreen();
            for (int i = 0; i < mButtonObjectList.Count; i++)
            {
                mButtonObjectList[i].interactable = false;
            }
            mFTUECharacterRef.GetComponent<FTUECharacter>().UpdateFTUEFromEquip();
        }
        else
        {
            CharDBManager.Instance.SelectedCharRole = 1;
            CharDBManager.Instance.SelectedCharSubRole = 0;
            _StatScreenHandlerRef.gameObject.SetActive(false);
            mFTUECharacterRef.GetComponent<FTUECharacter>().UpdateFTUE();
            
            for (int i = 0; i < mButtonObjectList.Count; i++)
            {
                if (i == 0)
                {
                  mButtonObjectList[i].interactable = true;
                }
                else
                {
                    mButtonObjectList[i].interactable = false;
                }
            }
        }
    }

    private bool ISFTUECharAlreadyBuy()
    {
        // Only state 1 counts; every other state returns false.
        int charAvailabilityState = CharDBManager.Instance.getCharAvailabilityState(1, 0);
        if (charAvailabilityState == 1)
        {
            return true;
        }
        return false;
    }

    public void initCharOnRoleScreen()
    {
        // The completion flag is cleared before any of the init or download calls below.
        GameHeroManager.Instance.isCharacterInitialisationComplete = false;
        if (CharDBManager.isNewCharFlow)
        {
        
            // The flag is cleared first so that later entries to this screen take the default
            // branch.
            CharDBManager.isNewCharFlow = false;
           
            // NewCharSubRole indexes the button list directly, so it has to be below the subrole
            // count read in Start.
            string buttonName_ = mCareerButtonList[CharDBManager.Instance.NewCharSubRole];
            Debug.Log("  initCharOnRoleScreen  -------- " + CharDBManager.Instance.NewCharRole + "  " + CharDBManager.Instance.NewCharSubRole + "  " + buttonName_);

            setForceNewChar(CharDBManager.Instance.NewCharRole, CharDBManager.Instance.NewCharSubRole, buttonName_);
        }
        else
        {
            buttonCharacterClicked = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, 0);
            _CurrentRoleName.text = buttonCharacterClicked;
            // This holds the subrole index of the first button, which is 0 when the list is not
            // empty.
            int charRole = GetRoleButtonName(mCareerButtonList[0]);
            CharDBManager.Instance.SelectedCharRole = CharDBManager.Instance.mCurrentRoleSelectedTemp;
            CharDBManager.Instance.SelectedCharSubRole = charRole;

            // Roles 0 to 2 at subrole 0 are shown without a download, matching the directly
            // initialized pairs in OnCareerButtonsClicked. Any other role goes through the
            // download coroutine and waits for charDownloadComplete.
            if (CharDBManager.Instance.mCurrentRoleSelectedTemp == 0 || CharDBManager.Instance.mCurrentRoleSelectedTemp == 1 || CharDBManager.Instance.mCurrentRoleSelectedTemp == 2)
            {
                updateBuyButtonsForFirstCharacter(mCareerButtonList[0]);
                GameHeroManager.Instance.initGameHeroManager(CharDBManager.Instance.mCurrentRoleSelectedTemp,charRole);
                mThreeDUIHandlerRef.initUIChar(1);
                _StatScreenHandlerRef.UpdateStatsPanel(CharDBManager.Instance.mCurrentRoleSelectedTemp,charRole);
            }
            else
            {
                mThreeDUIHandlerRef.setDownloadingCharacter(CharDBManager.Instance.mCurrentRoleSelectedTemp, charRole);
                StartCoroutine(CharDBManager.Instance.downloadCharacter(CharDBManager.Instance.mCurrentRoleSelectedTemp, charRole));
                updateBuyButtons(buttonCharacterClicked);
            }
        }
    }

    private void CreateButtons()
    {
        // Example: with _CountChar at 4, six buttons give Elastic scrolling, while three or four
        // give Clamped.
        if (mCareerButtonList.Count>_CountChar)
        {
            scrollrect.movementType = ScrollRect.MovementType.Elastic;
        }
        else if((mCareerButtonList.Count < _CountChar )||( mCareerButtonList.Count == _CountChar))
        {
            scrollrect.movementType =ScrollRect.MovementType.Clamped;
        }

        bool defaultChar = true;
        // Scans every role and subrole. If none is EQUIPPED, role 0 subrole 0 is marked EQUIPPED,
        // so at least one character is equipped before the buttons are drawn.
        for (int i = 0; i < CharDBManager.Instance.getNoOfRoles(); i++)
        {
            for (int j = 0; j < CharDBManager.Instance.getNoOfSubRoles(i); j++)
            {
                if (CharDBManager.Instance.getCharAvailabilityState(i, j) == CharDBManager.Instance.EQUIPPED)
                {
                    defaultChar = false;
                }
            }
        }
        if (defaultChar)
        {
            CharDBManager.Instance.setCharAvailabilityState(0, 0, CharDBManager.Instance.EQUIPPED);
        }

        for (int i = 0; i < mCareerButtonList.Count; i++)
        {
            int availablity_state = CharDBManager.Instance.getCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, i);
            CharDBManager.Instance.setCharAvailabilityState(CharDBManager.Instance.mCurrentRoleSelectedTemp, i, availablity_state);

            // Each button is parented to _ButtonPanel without keeping its world position and is
            // named after its subrole. The click handler resolves that name back to an index.
            GameObject tempCareerObj = Instantiate(_CareerButtonPrefab) as GameObject;
            tempCareerObj.transform.SetParent(_ButtonPanel.transform, false);
            tempCareerObj.transform.localScale = new Vector3(1f, 1f, 1f);
            tempCareerObj.name = mCareerButtonList[i];

            tempCareerObj.GetComponentInChildren<Text>().text = mCareerButtonList[i];
            Button mTempButtonobj = tempCareerObj.GetComponentInChildren<Button>();

            // tempCareerObj is declared inside the loop, so each delegate captures its own button
            // object and passes that button's name.
            mTempButtonobj.onClick.AddListener(delegate { OnCareerButtonsClicked(tempCareerObj.name); });
            ColorBlock color = mTempButtonobj.colors;

            color.normalColor = Color.white;

            color.normalColor = mDeActivateColor;
            color.pressedColor = mDeActivatePressedColor;
            color.highlightedColor = mDeActivateColor;
            color.disabledColor = mDeActivateColor;
            mTempButtonobj.colors = color;
            mButtonObjectList.Add(mTempButtonobj);
        }
    }

    /// <summary>
    /// Recolours every button so that only the one at buttonindex_ shows as selected. An index of
    /// -1 from an unknown name leaves all of them deselected.
    /// </summary>
    private void HandleColor(int buttonindex_)
    {
        for (int i = 0; i < mButtonObjectList.Count; i++)
        {
            if (i == buttonindex_)
            {
                ColorBlock color = mButtonObjectList[i].colors;

                color.normalColor = mActivateColor;
                color.pressedColor = mActivatePressedColor;
                color.highlightedColor = mActivateColor;
                color.disabledColor = mActivateColor;
                mButtonObjectList[i].colors = color;

                mButtonObjectList[i].GetComponentInChildren<Text>().color = mActivatedTextColor;
            }
            else
            {
                ColorBlock color = mButtonObjectList[i].colors;
                color.normalColor = mDeActivateColor;
                color.pressedColor = mDeActivatePressedColor;
                color.highlightedColor = mDeActivateColor;
                color.disabledColor = mDeActivateColor;
                mButtonObjectList[i].colors = color;

                mButtonObjectList[i].GetComponentInChildren<Text>().color = mDeActivatedTextColor;
            }
        }
    }

    public void OnCareerButtonsClicked(string buttonName_)
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("CS BT TabClick",
            new Dictionary<String, System.Object>()
            {
                   {"Action",buttonName_},
             });
        _CurrentRoleName.text = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, GetRoleButtonName(buttonName_));
        // The label is updated before this check, so a repeat click still refreshes it but
        // triggers no reload.
        if (buttonName_ != null && buttonName_ == buttonCharacterClicked)
        {
            return;
        }
        int charRole = CharDBManager.Instance.mCurrentRoleSelectedTemp;
        int SubRole = GetRoleButtonName(buttonName_);

        buttonCharacterClicked = buttonName_;
        _Equipped.SetActive(false);
        _BuyButtonPanel.clearBuyButtons();

        CharDBManager.Instance.SelectedCharRole = charRole;
        CharDBManager.Instance.SelectedCharSubRole =SubRole;

        // These four pairs, (0,0), (0,1), (1,0) and (2,0), are initialized at once and show the
        // buy panel immediately. Any other pair is downloaded, and its buy panel waits for
        // charDownloadComplete.
        if ((charRole == 0 && SubRole == 0) || (charRole == 0 && SubRole == 1) || (charRole == 1 && SubRole == 0) || (charRole == 2 && SubRole == 0))
        {
            updateBuyButtonsForFirstCharacter(buttonName_);
            GameHeroManager.Instance.initGameHeroManager(charRole,SubRole);
            mThreeDUIHandlerRef.initUIChar(3);
            if (ChapterDBManager.Instance.ISFTUE())
            {
                _StatScreenHandlerRef.gameObject.SetActive(true);
            }
            _StatScreenHandlerRef.UpdateStatsPanel(CharDBManager.Instance.mCurrentRoleSelectedTemp, GetRoleButtonName(buttonName_));
        }
        else
        {
            mThreeDUIHandlerRef.setDownloadingCharacter(charRole, SubRole);
            StartCoroutine(CharDBManager.Instance.downloadCharacter(charRole,SubRole));
            updateBuyButtons(buttonName_);
        }
        // In FTUE a single pick ends the step: all buttons are locked and the FTUE character is
        // told the action is complete.
        if (ChapterDBManager.Instance.ISFTUE())
        {
            for (int i = 0; i < mButtonObjectList.Count; i++)
            {
                mButtonObjectList[i].interactable = false;
            }
            mFTUECharacterRef.GetComponent<FTUECharacter>().OnActionComplete();
        }
    }

    /// <summary>
    /// Runs the same selection steps as OnCareerButtonsClicked for a given role and subrole,
    /// without the analytics event, the repeat-click check or reactivating the stats panel.
    /// </summary>
    public void setForceNewChar(int n_role,int n_subRole, string buttonName_)
    {
        _CurrentRoleName.text = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.mCurrentRoleSelectedTemp, GetRoleButtonName(buttonName_));
        int charRole = n_role;
        int SubRole = n_subRole;

        buttonCharacterClicked = buttonName_;
        _Equipped.SetActive(false);
        _BuyButtonPanel.clearBuyButtons();

        CharDBManager.Instance.SelectedCharRole = charRole;
        CharDBManager.Instance.SelectedCharSubRole = SubRole;

        if ((charRole == 0 && SubRole == 0) || (charRole == 0 && SubRole == 1) || (charRole == 1 && SubRole == 0) || (charRole == 2 && SubRole == 0))
        {
            updateBuyButtonsForFirstCharacter(buttonName_);
            GameHeroManager.Instance.initGameHeroManager(charRole, SubRole);
            mThreeDUIHandlerRef.initUIChar(3);
            _StatScreenHandlerRef.UpdateStatsPanel(CharDBManager.Instance.mCurrentRoleSelectedTemp, GetRoleButtonName(buttonName_));
        }
        else
        {
            mThreeDUIHandlerRef.setDownloadingCharacter(charRole, SubRole);
            StartCoroutine(CharDBManager.Instance.downloadCharacter(charRole, SubRole));
            updateBuyButtons(buttonName_);
        }
        if (ChapterDBManager.Instance.ISFTUE())
        {
            for (int i = 0; i < mButtonObjectList.Count; i++)
            {
                mButtonObjectList[i].interactable = false;
            }
            mFTUECharacterRef.GetComponent<FTUECharacter>().OnActionComplete();
        }
    }

    /// <summary>
    /// Used when the model is ready: highlights the button and shows its buy panel straight away.
    /// </summary>
    public void updateBuyButtonsForFirstCharacter(string buttonName_)
    {
        HandleColor(GetRoleButtonName(buttonName_));
        BuyButtonUI(buttonName_);
    }

    /// <summary>
    /// Used while downloading: highlights the button and updates the stats, but leaves the buy
    /// panel to charDownloadComplete.
    /// </summary>
    public void updateBuyButtons(string buttonName_)
    {
        HandleColor(GetRoleButtonName(buttonName_));
        _StatScreenHandlerRef.UpdateStatsPanel(CharDBManager.Instance.mCurrentRoleSelectedTemp, GetRoleButtonName(buttonName_));
    }

    /// <summary>
    /// Linear search that returns the position of the name in mCareerButtonList, or -1 if it is
    /// absent. With names A, B, C, the name B gives 1.
    /// </summary>
    public int GetRoleButtonName(string ButtonName_)
    {
            for (int k = 0; k < mCareerButtonList.Count; k++)
            {
                if (mCareerButtonList[k] == ButtonName_)
                {
                    return k;
                }
            }
        return -1;
    }

    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    /// <summary>
    /// Readies the hero for the current role and subrole with the same split as the selection
    /// handlers: role 1 or 2 above subrole 0, or role 0 above subrole 1, is downloaded, and the
    /// rest are initialized directly. The 3D object is then destroyed and the target state cached
    /// before the Exit trigger fires.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
        if (CharDBManager.Instance.IsFromMissionSelctionForChar)
        {
            CharDBManager.Instance.IsFromMissionSelctionForChar = false;
        }

        if ((CharDBManager.Instance.currentRole == 1 && CharDBManager.Instance.currentSubRole > 0) 
            || (CharDBManager.Instance.currentRole == 2 && CharDBManager.Instance.currentSubRole > 0) 
            || (CharDBManager.Instance.currentRole == 0 && CharDBManager.Instance.currentSubRole > 1))
        {
            StartCoroutine(CharDBManager.Instance.downloadCharacter(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole));
        }
        else
        {
            GameHeroManager.Instance.initGameHeroManager(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        }
        Destroy3DObject();

        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    public void BuyButtonUI(string ButtonName_)
    {
        _BuyButtonPanel.gameObject.SetActive(true);
        _BuyButtonPanel.ShowBuyButtonUI(GetRoleButtonName(ButtonName_));
    }

    public ThreeDUIHandler ThreeDUIHandlerRef
    {
        get { return mThreeDUIHandlerRef; }
        set { mThreeDUIHandlerRef = value; }
    }

    private void Instantiate3DObject()
    {
        // Spawned without a parent at the prefab's own position and rotation; Destroy3DObject
        // removes it on exit.
        mExtraCanvas3DObjectReference = Instantiate(_ExtraCanvas3DObjectPrefab, _ExtraCanvas3DObjectPrefab.transform.position, _ExtraCanvas3DObjectPrefab.transform.rotation) as GameObject;
        mThreeDUIHandlerRef = mExtraCanvas3DObjectReference.GetComponent<ThreeDUIHandler>();
    }

    private void Destroy3DObject()
    {
        GameHeroManager.Instance.GetBackToOriginalParent(false);
        Destroy(mExtraCanvas3DObjectReference);
    }

    /// <summary>
    /// Returns the screen to go back to, or null when this method handles the exit itself or stays
    /// put. FTUE blocks going back, the promo path exits to SecondHome directly, and the
    /// mission-selection path asks through a popup. With IsDownloadableCharEquipped returning
    /// false, the remaining paths lead to CareerSelection.
    /// </summary>
    protected override StateInfo BackState()
    {
        if (ChapterDBManager.Instance.ISFTUE())
        {
            return null;
        }
        if (CharDBManager.Instance.IsFromPromoForChar)
        {
            CharDBManager.Instance.IsFromPromoForChar = false;
            SetExitAnimation(UIScreenState.SecondHome);
            return null;
        }
        if (CharDBManager.Instance.IsFromMissionSelctionForChar)
        {
            if (IsDownloadableCharEquipped())
            {
                return UIScreenState.SecondHome;
            }
            else
            {
                HandleFromMissionSelctionBackButton();
                return null;
            }
        }
        if (IsDownloadableCharEquipped())
        {
            return UIScreenState.SecondHome;
        }
        else
        {
            return UIScreenState.CareerSelection;
        }
    }

    void HandleFromMissionSelctionBackButton()
    {
        GenericPopup gp = PopupManager.Instance.ShowPopup("PfPopupQuit", QuitPopUpAction) as GenericPopup;
        gp.TitleText = "Do you want to go \n mission selection screen?";
    }

    /// <summary>
    /// 1 goes back to CareerSelection. 2 records the current chapter, mission index and mission as
    /// the previous ones, exits to MissionSelection and reactivates the selected hero. -1 only
    /// closes the popup.
    /// </summary>
    public void QuitPopUpAction(int result_)
    {
        if (result_ == 1)
        {
            SetExitAnimation(UIScreenState.CareerSelection);
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            ChapterDBManager.Instance.PreviousPlayedChapter = ChapterDBManager.Instance.currentChapter;
            ChapterDBManager.Instance.PreviousPlayedMissionType = ChapterDBManager.Instance.currentMissionIndex;
            ChapterDBManager.Instance.PreviousPlayedMissionNo = ChapterDBManager.Instance.currentMission;
            SetExitAnimation(UIScreenState.MissionSelection);
            PopupManager.Instance.HidePopup();
            GameHeroManager.Instance.CurrSelected.SetActive(true);
        }
        else if (result_ == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Subscribed while the screen is enabled and removed in OnDisable, so a disabled screen
        // receives no download events.
        CharDBManager.charDownloadEventReceiver += charDownloadComplete;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CharDBManager.charDownloadEventReceiver -= charDownloadComplete;
    }

    /// <summary>
    /// The role and subrole arguments are not read; the buy panel follows the last clicked name in
    /// buttonCharacterClicked.
    /// </summary>
    public void charDownloadComplete(int role,int subRole)
    {
        BuyButtonUI(buttonCharacterClicked);
    }

    public void LoadMissionSeclectionDirect()
    {
        // The FTUE character has to exist here, since its GameObject is destroyed before the exit
        // to MissionSelection.
        Destroy(mFTUECharacterRef.gameObject);
        SetExitAnimation(UIScreenState.MissionSelection);
       
        GameHeroManager.Instance.CurrSelected.gameObject.SetActive(true);
    }

    bool IsDownloadableCharEquipped()
    {
        return false;
    }
}
