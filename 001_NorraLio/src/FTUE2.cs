/*
 * Arranges which HUD controls are visible for the current weapon or zoom state, and runs a one-tip
 * tutorial about upgrades. OnGameStateChange maps a HudGameState to a fixed set of HUD show and
 * hide calls. It is driven by the weapon chosen in the umbrella menu, by scope changes, and by
 * reaching Location_1 or Location_3. The step counter starts at 0 and advances each time the UI
 * state machine starts entering its MissionLose screen. At step 1, UpdateFTUE shows the upgrade
 * tip when ShowUpgrade finds a recommended stat that the current gun falls short of. Update keeps
 * each condition arrow's first child in step with whether that arrow's Image is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class FTUE2 : MonoBehaviour
{

    /// <summary>
    /// DEFAULT stands for all containers in ShowFTUEObject and HideFTUEObject; TIP_UPGRADE is the
    /// only single tip.
    /// </summary>
    public enum FTUE2Object
    {
        TIP_UPGRADE,
        DEFAULT
    }

    /// <summary>
    /// Serialized pairing of a tip identifier with the GameObject that displays it, set in the
    /// inspector through private fields and exposed through properties.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        private FTUE2Object _FTUE1ObjectType;
        public FTUE2Object FTUE1ObjectType
        {
            get
            {
                return _FTUE1ObjectType;
            }
            set
            {
                _FTUE1ObjectType = value;
            }
        }

        [SerializeField]
        private GameObject _FTUEObject;
        public GameObject FTUEObject
        {
            get
            {
                return _FTUEObject;
            }
            set
            {
                _FTUEObject = value;
            }
        }
    }

    /// <summary>
    /// Found lazily through FindObjectOfType on reaching Location_1 or when the HUD screen's enter
    /// animation starts; OnGameStateChange dereferences it, so one of those must happen before any
    /// state change.
    /// </summary>
    private InGameHudManager mInGameHudManagerRef;
    public InGameHudManager InGameHudManagerRef
    {
        get { return mInGameHudManagerRef; }
        set { mInGameHudManagerRef = value; }
    }

    /// <summary>
    /// Each arrow needs an Image component and at least one child, because Update reads both every
    /// frame for each arrow that is active in the hierarchy.
    /// </summary>
    [SerializeField]
    private GameObject[] _ConditionArrowList;

    [SerializeField]
    private List<FTUEObjectContainer> _FTUEObjectContainerList = new List<FTUEObjectContainer>();
    /// <summary>
    /// Advanced only by OnActionComplete, which runs on each MissionLose entry; UpdateFTUE acts on
    /// 0 and 1 and ignores higher values, and CbOnLocationReached uses it to tell the first
    /// location from later ones.
    /// </summary>
    private int mTutorialActionCounter = 0;

    float TimeSpent = 0;
    System.DateTime CurrentTime;

    #region Mono_Functions
    void Start()
    {
        HideFTUEObject(FTUE2Object.DEFAULT);
    }
    void Update()
    {
        TimeSpent += Time.deltaTime;

        // Makes the first child visible exactly when the arrow's Image is enabled, so the child
        // follows the image wherever that is toggled; arrows inactive in the hierarchy are skipped
        // and their child keeps its last state.
        if (_ConditionArrowList.Length > 0)
        {
            for (int i = 0; i < _ConditionArrowList.Length; i++)
            {
                if (_ConditionArrowList[i].activeInHierarchy)
                {
                    _ConditionArrowList[i].transform.GetChild(0).gameObject.SetActive(_ConditionArrowList[i].transform.GetComponent<UnityEngine.UI.Image>().enabled);
                }
            }
        }
    }
    #endregion

    #region EVENT_FUNCTIONS
    void OnEnable()
    {
        NorraLio.GameStateMachine.AnimationState.OnEnterAnimationStart += CbOnUIEnterAnimationStarted;
        InGameHudManager.OnScopeValueChange += CbOnHudScopeValueChange;
        InGameHudManager.OnHudButtonClick += CbOnHudButtonClick;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent += CbOnUmbrellaButtonClicked;
        DirectionalNavigationHandler.OnLocationReached += CbOnLocationReached;
        InGameHudManager.OnGamePause += CbOnGamePause;
    }

    void OnDisable()
    {
        NorraLio.GameStateMachine.AnimationState.OnEnterAnimationStart -= CbOnUIEnterAnimationStarted;
        InGameHudManager.OnScopeValueChange -= CbOnHudScopeValueChange;
        InGameHudManager.OnHudButtonClick -= CbOnHudButtonClick;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent -= CbOnUmbrellaButtonClicked;
        DirectionalNavigationHandler.OnLocationReached -= CbOnLocationReached;
        InGameHudManager.OnGamePause -= CbOnGamePause;
    }

    void CbOnHudScopeValueChange(float value_)
    {
        // A non-zero scope value switches to the zoom layout; returning to zero restores the
        // shooting layout, with the gun button and collectables back.
        if (value_ != 0f)
        {
            OnGameStateChange(InGameHudManager.HudGameState.Zoom);
        }
        else
        {
            OnGameStateChange(InGameHudManager.HudGameState.Shoot);
        }
    }

    void CbOnHudButtonClick(string buttonName_)
    {

    }

    void CbOnUmbrellaButtonClicked(HeroScript.WeaponType weaponType_, System.Object subType_)
    {
        // Maps the chosen weapon to a layout; a weapon type with no branch here leaves the HUD
        // unchanged.
        if (weaponType_ == HeroScript.WeaponType.Melee)
        {
            OnGameStateChange(InGameHudManager.HudGameState.Melee);
        }
        else if (weaponType_ == HeroScript.WeaponType.Gun)
        {
            OnGameStateChange(InGameHudManager.HudGameState.Shoot);
        }
        else if (weaponType_ == HeroScript.WeaponType.Throwable)
        {
            OnGameStateChange(InGameHudManager.HudGameState.Throwable);
        }
    }

    void CbOnLocationReached(string id_)
    {
        // Location_1 is where the HUD manager is first looked up; a reference already held is
        // kept.
        if (id_ == "Location_1")
        {
            if (mInGameHudManagerRef == null)
            {
                if (FindObjectOfType<InGameHudManager>() != null)
                {
                    mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
                }
            }
        }

        // The else pairs with the counter test. At counter 0 only Location_1 applies the melee
        // layout; once the counter has advanced, only Location_3 is handled, applying the melee
        // layout and then re-showing the gun button that Melee just hid, so that order must stay.
        if (mTutorialActionCounter == 0)
        {
            if (id_ == "Location_1")
            {
                OnGameStateChange(InGameHudManager.HudGameState.Melee);
            }
        }
        else if (id_ == "Location_3")
        {
            OnGameStateChange(InGameHudManager.HudGameState.Melee);
            mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.GunButtonObject);
        }
    }

    void CbOnUIEnterAnimationStarted()
    {
        // Each MissionLose enter animation advances the tutorial one step, so the first mission
        // loss moves to step 1 and may show the upgrade tip.
        if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.MissionLose)
        {
            OnActionComplete();
        }

        // Caches the HUD manager when the HUD screen starts entering, so state changes after a
        // screen transition have a reference.
        if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.HUD)
        {
            if (mInGameHudManagerRef == null)
            {
                if (FindObjectOfType<InGameHudManager>() != null)
                {
                    mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
                }
            }
        }
    }

    void CbOnGamePause(bool pause_)
    {
        // Expects a CanvasGroup on this GameObject; alpha 0 with interactable off hides the tips
        // and blocks their input while paused, and resuming restores both.
        if (pause_)
        {
            GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().interactable = false;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 1;
            GetComponent<CanvasGroup>().interactable = true;
        }
    }

    #endregion

    #region UTILITY_FUNCTIONS
    /// <summary>
    /// Step 0 clears all tips; step 1 clears them and then shows the upgrade tip only if
    /// ShowUpgrade returns true. From step 2 on nothing changes, so a tip shown at step 1 stays
    /// active after a further mission loss.
    /// </summary>
    void UpdateFTUE()
    {
        switch (mTutorialActionCounter)
        {
            case 0:
                {
                    HideFTUEObject(FTUE2Object.DEFAULT);
                }
                break;
            case 1:
                {
                    HideFTUEObject(FTUE2Object.DEFAULT);
                    if (ShowUpgrade())
                    {
                        ShowFTUEObject(FTUE2Object.TIP_UPGRADE);
                    }
                }
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Increments the counter and applies the new step; called on MissionLose entry and public for
    /// other callers.
    /// </summary>
    public void OnActionComplete()
    {
        mTutorialActionCounter++;
        UpdateFTUE();
    }

    /// <summary>
    /// DEFAULT activates every container's object; any other value activates the first container of
    /// that type, and if there is none, Find returns null and the member access throws.
    /// </summary>
    public void ShowFTUEObject(FTUE2Object ftueobjects_)
    {
        if (ftueobjects_ == FTUE2Object.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
        {
            _FTUEObjectContainerList.Find(obj => obj.FTUE1ObjectType == ftueobjects_).FTUEObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivating counterpart of ShowFTUEObject; Start calls it with DEFAULT so no tip is visible
    /// at first.
    /// </summary>
    public void HideFTUEObject(FTUE2Object ftueobjects_)
    {
        if (ftueobjects_ == FTUE2Object.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
        {
            _FTUEObjectContainerList.Find(obj => obj.FTUE1ObjectType == ftueobjects_).FTUEObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all ten managed HUD controls at once; needs mInGameHudManagerRef to be set.
    /// </summary>
    private void HideAllHideObject()
    {
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
    }

    /// <summary>
    /// Each case sets all ten managed HUD controls explicitly, so the result does not depend on the
    /// previous layout. Melee and Throwable hide all ten. Shoot shows the gun button, collectables,
    /// zoom slider, shoot button and magazine count. Zoom shows only the shoot button, zoom slider
    /// and magazine count. The crosshair is hidden in every case, and a HudGameState with no case
    /// leaves the HUD as it is.
    /// </summary>
    public void OnGameStateChange(InGameHudManager.HudGameState hudGameState_)
    {
        switch (hudGameState_)
        {
            case InGameHudManager.HudGameState.Melee:
                {
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);

                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);

                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
                }
                break;
            case InGameHudManager.HudGameState.Shoot:
                {
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.GunButtonObject);

                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.CollectableObjects);


                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ShootButton);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.MagzineCountobject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
                }
                break;
            case InGameHudManager.HudGameState.Zoom:
                {
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ShootButton);
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.MagzineCountobject);

                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
                }
                break;
            case InGameHudManager.HudGameState.Throwable:
                {
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);

                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);

                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
                    mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
                }
                break;
        }
    }

    /// <summary>
    /// Walks the current mission's recommendations and returns true as soon as one recommended gun
    /// stat exceeds the character's value. For example, with two recommendations where the gun
    /// power is 10 against a recommended 12, the first returns 2 and the result is true.
    /// </summary>
    bool ShowUpgrade()
    {
        var upgradeIndex = 1;
        var recommendationCount = ChapterDBManager.Instance.noOfRecommendationsPerMission(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);

        for (int i = 0; i < recommendationCount; i++)
        {
            // Each recommendation element for the current chapter and mission is cast to a Stats
            // value that names which gun stat it targets.
            var state = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, i);
            // Once any recommendation returns 2 the result sticks and the rest are skipped, so a
            // later stat the gun does meet cannot reset it to 1.
            if (upgradeIndex != 2)
            {
                upgradeIndex = GetRecommendedData(state, i);
            }
        }

        // Zero recommendations leave upgradeIndex at 1, which returns false, as does any value
        // other than 2.
        if (upgradeIndex == 1)
        {
            return false;
        }
        else if (upgradeIndex == 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Compares the current role and sub-role's gun stat with the value the recommendation at
    /// recommndno_ asks for, returning 1 when the gun meets it and 2 when an upgrade would be
    /// needed.
    /// </summary>
    int GetRecommendedData(CharDBManager.Stats statsType_, int recommndno_)
    {
        float charStats = -1;
        float recommendationStats = -1;
        // Only the six gun stats below are compared; any other Stats value leaves both at -1, and
        // -1 >= -1 returns 1, meaning no upgrade.
        switch (statsType_)
        {
            case CharDBManager.Stats.GUN_POWER:
                {
                    charStats = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
            case CharDBManager.Stats.GUN_RANGE:
                {
                    charStats = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
            case CharDBManager.Stats.GUN_ZOOM:
                {
                    charStats = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
            case CharDBManager.Stats.GUN_STABILITY:
                {
                    charStats = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
            case CharDBManager.Stats.GUN_CLIPSIZE:
                {
                    charStats = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
            case CharDBManager.Stats.GUN_MELEE_POWER:
                {
                    charStats = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
                    recommendationStats = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission, recommndno_);
                }
                break;
        }

        // Ties count as meeting the recommendation: a clip size of 8 against a recommended 8
        // returns 1, while 6 against 8 returns 2.
        if (charStats >= recommendationStats)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }
    #endregion
}
