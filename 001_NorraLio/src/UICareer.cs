/*
 * Builds a horizontal row of role buttons from CharDBManager's role list, marks the selected role,
 * and shows that role's name, description and weapon objects. Start copies role names in index
 * order, so a name's position in mRolesButtonList is its role index. CreateRoleButtons then clones
 * one button per name and wires its click to OnRoleButtonsClicked. A click turns the name back
 * into an index, stores it in CharDBManager.Instance.mCurrentRoleSelectedTemp, recolors the
 * buttons and instantiates the new role's weapons. Leaving goes through the Animator, with the
 * next state cached on StateController first.
 */
using System.Collections.Generic;
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class UICareer : UIScreen {
    //  Store reference to the animator
    Animator mAnimator;

    // Reference For roleObject
    [SerializeField]
    private GameObject _RoleButtonPrefab;
    [SerializeField]
    private GameObject _ButtonPanel;
    /// <summary>
    /// Scratch copies of the prefab's local transform, refilled for each clone and reapplied after
    /// reparenting so every clone keeps the prefab's layout.
    /// </summary>
    private Vector3 mPosContainer;
    private Vector3 mScaleContainer;
    private Quaternion mRotContainer;

    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private Text _CurrentRole;
    [SerializeField]
    private Text _StatsText;
    [SerializeField]
    private GameObject _RightArrow;
    [SerializeField]
    private GameObject _LeftArrow;
    [SerializeField]
    private GameObject _StatsPanel;
    /// <summary>
    /// Number of roles the row shows without scrolling; only a larger role count makes the scroll
    /// elastic.
    /// </summary>
    [SerializeField]
    private int _CountRole;
    [SerializeField]
    private GameObject _FTUERolePrefab;
    [SerializeField]
    private Button _MoreButton;

    private GameObject mFTUERoleRef;
    private GameObject roleImage;
    private GameObject tempWeapon;

    private List<Button> mButtonObjectList = new List<Button>();
    /// <summary>
    /// IndexOf on this list turns a clicked button's name back into a role index.
    /// </summary>
    private List<string> mRolesButtonList = new List<string>();
    private List<GameObject> mWeaponButtonList = new List<GameObject>();

    /// <summary>
    /// The active block marks the selected role's button white; every other button gets the black
    /// inactive block.
    /// </summary>
    Color32 mActivateColor = new Color32(255,255,255,255);
	Color32 mDeActivateColor = new Color32(0,0,0,255);
	Color32 mActivatePressedColor = new Color32 (255,255,255,255);
	Color32 mDeActivatePressedColor = new Color32 (0,0,0,255);

    void Start() {
        // Names must be in place before CreateRoleButtons, which sizes the panel and makes one
        // button per entry.
        for (int i = 0; i < CharDBManager.Instance.getNoOfRoles(); i++)
        {
            mRolesButtonList.Add(CharDBManager.Instance.getRoleName(i));
        }

        CreateRoleButtons();

        mAnimator = GetComponent<Animator>();
        SetEnterAnimation();

        ShowWeapons();
        _StatsText.text = CharDBManager.Instance.getRoleInfo(CharDBManager.Instance.mCurrentRoleSelectedTemp);
        _CurrentRole.text = CharDBManager.Instance.getRoleName(CharDBManager.Instance.mCurrentRoleSelectedTemp);
    }

    /// <summary>
    /// Shows the tutorial prefab and leaves only the second button, index 1, clickable, with the
    /// More button disabled.
    /// </summary>
    void HandleFTUE() {
        mFTUERoleRef = Instantiate(_FTUERolePrefab);
        mFTUERoleRef.GetComponent<FTUERole>().UpdateFTUE();
        _MoreButton.interactable = false;
        for (int i = 0; i < mButtonObjectList.Count; i++) {
            if (i == 1) {
                mButtonObjectList[i].interactable = true;
            } else {
                mButtonObjectList[i].interactable = false;
            }
        }
    }

    //Create To show the buttons
    void CreateRoleButtons() {
        // Example: with _CountRole 3, five roles give Elastic and three or fewer give Clamped.
        if(mRolesButtonList.Count > _CountRole) {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
        } else if (mRolesButtonList.Count < _CountRole || mRolesButtonList.Count == _CountRole) {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
		float vButtonPanel = 550;
		// Width is 550 per role, so four roles make the panel 2200 wide; height keeps its current
		// value.
		_ButtonPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(vButtonPanel * mRolesButtonList.Count, _ButtonPanel.GetComponent<RectTransform>().sizeDelta.y);

        for (int vCount = 0; vCount < mRolesButtonList.Count; vCount++) {
            //Store all the element of left/right menu to instantiated prefab
            mPosContainer = _RoleButtonPrefab.GetComponent<RectTransform>().localPosition;
            mRotContainer = _RoleButtonPrefab.GetComponent<RectTransform>().localRotation;
            mScaleContainer = _RoleButtonPrefab.GetComponent<RectTransform>().localScale;

            GameObject RoleTempObj = Instantiate(_RoleButtonPrefab, _RoleButtonPrefab.transform.position, Quaternion.identity) as GameObject;
            RoleTempObj.transform.SetParent(_ButtonPanel.transform);
            // SetParent keeps the world position, so the prefab's local position, rotation and
            // scale are restored under the panel.
            RoleTempObj.GetComponent<RectTransform>().localPosition = mPosContainer;
            RoleTempObj.GetComponent<RectTransform>().localRotation = mRotContainer;
            RoleTempObj.GetComponent<RectTransform>().localScale = mScaleContainer;
            // The name is the click key; with duplicate names IndexOf returns the first match's
            // index.
            RoleTempObj.name = mRolesButtonList[vCount];

            roleImage = CharDBManager.Instance.getRoleImage(vCount);
            RoleTempObj.GetComponent<Image>().sprite = roleImage.GetComponent<Image>().sprite;
            var vButton = RoleTempObj.GetComponent<Button>();
            // RoleTempObj is declared inside the loop, so each listener captures its own button.
            vButton.onClick.AddListener(() => { OnRoleButtonsClicked(RoleTempObj.name); });

            //Set active and deactive colors of the button
            var vColor = vButton.colors;
            vColor.normalColor = Color.white;
            vColor.normalColor = mDeActivateColor;
            vColor.pressedColor = mDeActivatePressedColor;
            vColor.highlightedColor = mDeActivateColor;
            vColor.disabledColor = mDeActivateColor;
            vButton.colors = vColor;
            //Add to list of panel buttons
            mButtonObjectList.Add(vButton);
            // The button just added sits at index vCount, so the selected role's button gets the
            // white block.
            if (CharDBManager.Instance.mCurrentRoleSelectedTemp == vCount) {
                var vSelectedColor = mButtonObjectList[vCount].colors;
                vSelectedColor.normalColor = mActivateColor;
                vSelectedColor.pressedColor = mActivateColor;
                vSelectedColor.highlightedColor = mActivateColor;
                vSelectedColor.disabledColor = mActivateColor;
                mButtonObjectList[vCount].colors = vSelectedColor;
            }
        }
    }

    public void loadRoleImages(int role) {

    }

    //RoleMenu button events
    public void OnRoleButtonsClicked(string buttonName_) {
        _CurrentRole.text = buttonName_;
        // The index is stored before ShowWeapons, which reads mCurrentRoleSelectedTemp, and
        // HandleSpriteSwap runs first so older weapon clones can be destroyed before new ones
        // appear.
        _StatsText.text = CharDBManager.Instance.getRoleInfo(GetRoleButtonName(buttonName_));
        CharDBManager.Instance.mCurrentRoleSelectedTemp = GetRoleButtonName(buttonName_);

        HandleSpriteSwap(buttonName_);
        ShowWeapons();

        CommonAnalyticAdapter.Instance.LogEventWithParams("RS SC Role Selection", new Dictionary<string, object>() {{ "Action", buttonName_ }});
    }

    public int GetRoleButtonName(string ButtonName_) {
		return mRolesButtonList.IndexOf (ButtonName_);
	}

    public void ShowWeapons() {
        // Parenting with worldPositionStays false places each clone in the stats panel's local
        // space; scale is then forced to 1.
        for (int i = 0; i < CharDBManager.Instance.getNoOfWeaponsForRole(CharDBManager.Instance.mCurrentRoleSelectedTemp); i++)
        {
            tempWeapon = CharDBManager.Instance.getWeaponForRole(CharDBManager.Instance.mCurrentRoleSelectedTemp, i);
            GameObject temp = Instantiate(tempWeapon);
            mWeaponButtonList.Add(temp);
            temp.transform.SetParent(_StatsPanel.transform, false);
            temp.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    private void DestroyWeapon() {
        for (int i = 0; i < mWeaponButtonList.Count; i++)
        {
            Destroy(mWeaponButtonList[i]);
        }
    }

    public void OnMoreClicked() {
        // Logs CAREER, then exits towards the role screen through the Exit animation.
        CommonAnalyticAdapter.Instance.LogEventWithParams("RS SC Role Selection", new Dictionary<string, object>() {{ "Action", "CAREER" }});

        SetExitAnimation(UIScreenState.RoleScreen);
    }

    void HandleSpriteSwap(string buttonName_) {
        // Buttons are matched by the GameObject name set in CreateRoleButtons; DestroyWeapon runs
        // once for each button that does not match.
        for (int vIndex = 0; vIndex < mButtonObjectList.Count; vIndex++) {
            if (mButtonObjectList[vIndex].gameObject.name == buttonName_) {
                var colors = mButtonObjectList[vIndex].colors;
                colors.normalColor = mActivateColor;
                colors.pressedColor = mActivatePressedColor;
                colors.highlightedColor = mActivateColor;
                colors.disabledColor = mActivateColor;
                mButtonObjectList[vIndex].colors = colors;
            } else {
                var colors = mButtonObjectList[vIndex].colors;
                colors.normalColor = mDeActivateColor;
                colors.pressedColor = mDeActivatePressedColor;
                colors.highlightedColor = mDeActivateColor;
                colors.disabledColor = mDeActivateColor;
                mButtonObjectList[vIndex].colors = colors;
                DestroyWeapon();
            }
        }
    }

	public override void SetEnterAnimation() {
		mAnimator.SetTrigger(initState.ToString ());
	}

	public override void SetExitAnimation(StateInfo state_) {
		// The next state goes to StateController before the Exit trigger; this screen does not
		// switch state itself.
		StateController.Instance.CachedState =state_;
		mAnimator.SetTrigger(AnimationStates.Exit.ToString());
	}

	protected override StateInfo BackState() {
        // Logs BACK, then returns SecondHome as the back state.
        CommonAnalyticAdapter.Instance.LogEventWithParams("RS SC Role Selection", new Dictionary<string, object>() {{ "Action", "BACK" }});

        return UIScreenState.SecondHome;
	}
}
