/*
 * Drives the in-game HUD screen. Button presses are matched by GameObject name and turned into
 * static delegate broadcasts or local actions. Widgets are shown or hidden for the current weapon
 * or zoom state, and the four consumable power-ups run from here. Start builds a pool of precision
 * marks and sets the first layout, while OnEnable and OnDisable add and remove handlers for
 * mission, umbrella-menu, bullet and application-pause events. Update polls PowerupUpdate while
 * any timed power is active, and that method ends each power and re-enables its button. Owned
 * power-up counts live in SavedData; when one runs out, the code checks connectivity, shows a
 * purchase popup and pauses, and the Result callbacks route the choice to the IAP adapter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorraLio;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UIScreen subclass. The timed powers depend on its Update override running every frame, and
/// BackState maps the back action to pause or resume.
/// </summary>
public class InGameHudManager : UIScreen
{
    /// <summary>
    /// Static, so every listener in the scene shares it. cbClickButton and HandleReloadPower invoke
    /// it without a null check, which relies on OnEnable having added cbEventReceiver.
    /// </summary>
    public static HudEventDelegate OnEvent;

    /// <summary>
    /// Raised by cbScopeValueChange with the raw slider value. This screen's own
    /// cbScopeValueChangeReceiver is subscribed while it is enabled, so the invoke has a target
    /// then.
    /// </summary>
    public static ScopeValueChangeDelegate OnScopeValueChange;
    /// <summary>
    /// Broadcast after every cbClickButton call with the clicked object's name, including names
    /// that match no case.
    /// </summary>
    public static HudButtonClickDelegate OnHudButtonClick;
    /// <summary>
    /// Raised with true by PauseGame and with false by ResumeGame; both calls are null-checked.
    /// </summary>
    public static GamePauseDelegate OnGamePause;

    //Serialized Fields
    [SerializeField] private UmbrellaMenu _UmbrellaMenuRef;

    /// <summary>
    /// ShowScope and HideScope swap these two overlays so only one of them is active; Start hides
    /// the scope.
    /// </summary>
    [SerializeField] private GameObject _CrossHairGO;
    [SerializeField] private GameObject _ScopeGO;

    [SerializeField] private RectTransform mPrecisionAreaRect;
    [SerializeField] private GameObject mPrecisionMarkPrefab;
    /// <summary>
    /// Screen-space region tested by ShowPrecisionCircle. A human gets a precision mark only when
    /// its projected head point overlaps this collider.
    /// </summary>
    [SerializeField] private PolygonCollider2D mPolyCollider;

    /// <summary>
    /// Its value drives zoom: cbScopeValueChange forwards it, GetScopeValue reads it, and
    /// ActivateScopeSlider toggles whether the player can move it.
    /// </summary>
    [SerializeField] private Slider _ScopeSlider;

    /// <summary>
    /// cbClickButton compares the clicked GameObject's name against these constants, so renaming a
    /// button in the scene silently stops its action.
    /// </summary>
    public const string BTN_NAME_CROUCH_TOGGLE = "CrouchToggle";
    public const string BTN_NAME_SHOOT = "ShootButton";
    public const string BTN_NAME_WEAPON_TOGGLE = "GunChange";
    public const string BTN_NAME_SCOPE_TOGGLE = "ZoomToggle";
    public const string BTN_NAME_PAUSE = "PauseButton";
    public const string BTN_NAME_P_UP_PRECISION = "PowerupPrecision";
    public const string BTN_NAME_P_UP_SLOW_TIME = "PowerupSlowTime";
    public const string BTN_NAME_P_UP_TARGET = "PowerupTarget";
    public const string BTN_NAME_P_UP_RELOAD = "PowerupReload";

    // Mission Handle
    private Animator mAnimator;

    //Private Fields
    private Ray mRay = new Ray();

    /// <summary>
    /// Cached in Start. PauseGame and mission failure disable it so camera input stops while time
    /// is frozen, and ResumeGame re-enables it.
    /// </summary>
    private CamHandler mCamHandler;
    private HeroScript mHeroRef;
    /// <summary>
    /// Counts pause presses and is reset to 0 on every fifth pause.
    /// </summary>
    private int pauseClickCounter;
    private bool mScopeFlag;

    //Power Button Fields
    private float mSlowTimer;

    /// <summary>
    /// Unscaled time when slow time began. PowerupUpdate shifts it forward by each paused frame so
    /// that paused seconds do not count toward _MaxSlowTime.
    /// </summary>
    private float mStartTime;
    [SerializeField] private float _MaxSlowTime;
    private bool mSlowTimeFlag;
    [SerializeField] private float _MaxPrecisionTime;
    /// <summary>
    /// Accumulates scaled deltaTime, so it stands still while paused and runs at a tenth of real
    /// speed during slow time.
    /// </summary>
    private float mPrecisionTimer;
    private bool mPrecisonFlag;
    private GameObject mLastInstantiatedPrecisionMark;

    // Target Text Field
    [SerializeField] private Text _TimerText;

    //Target Power Fields
    [SerializeField] private float _MaxTargetHintTime;

    /// <summary>
    /// Scaled-time counter for the target hint, compared each frame against _MaxTargetHintTime.
    /// </summary>
    private float mTargetHintTimer;
    private bool mTargetHintFlag;
    private Vector3 mScreenPoint;
    private Vector2 mLocalPoint;
    private Human mSelectedForPrecisionAttack;
    /// <summary>
    /// Pool of marks shown over visible humans. PowerupUpdate walks it with a running index, and
    /// ShowPrecisionCircle grows it by one when every mark is already in use.
    /// </summary>
    private List<PrecisionMarkHandler> mPrecisionMarkList;
    /// <summary>
    /// Pack quantities and price strings copied in OnEnable from IAPAdapter lists at fixed indices,
    /// then passed to the purchase popups.
    /// </summary>
    private int BigpackText;
    private int pricisiontext;
    private int targettext;
    private int Reloadtext;
    private int Slowtimetext;
    private string BigpackCurrency;
    private string PrecisionCurrency;
    private string ReloadCurrency;
    private string TargetCurrency;
    private string slowtimeCurrency;

    private RaycastHit mHit;

    // Pause variable
    [SerializeField] private GameObject _PauseScreenParent;
    [SerializeField] private GameObject _HUDScreenParent;
    [SerializeField] private GameObject _PauseButtonParent;

    /// <summary>
    /// True between PauseGame and ResumeGame. It is checked so that popups or an app pause do not
    /// pause twice, and so BackState knows whether to pause or resume.
    /// </summary>
    private bool mIsPauseScreenOn;

    private MissionManager mMissionManagerRef;

    //New Fields for Power Buttons
    [SerializeField] private Button[] _PowerButtonList;

    [SerializeField] private Text[] _PowerCounterTextList;
    [SerializeField] private Text _TargetText;

    [SerializeField] private Text _ScopeText;
    [SerializeField] private Text _MagzineCounter;

    /// <summary>
    /// Makes the zoom-in sound play once per move away from zero, rather than on every slider
    /// change.
    /// </summary>
    private bool isSliderSoundPlayed;

    /// <summary>
    /// Static, so it counts ShowPauseScreen calls across every instance and reload of this screen
    /// within the process.
    /// </summary>
    private static int count = 0;

    /// <summary>
    /// Hold the last read of the lifetime usage counts; the stored values in SavedData are what
    /// persist.
    /// </summary>
    private int usedPrecision;
    private int usedTarget;
    private int usedSlowtime;
    private int usedReload;

    #region HUD_BUTTONS

    /// <summary>
    /// Actions broadcast through OnEvent. Within this class, only CrouchToggle, Shoot and Reload
    /// are ever raised.
    /// </summary>
    public enum HudEvent
    {
        CrouchToggle,
        Shoot,
        WeaponChange,
        ScopeToggle,
        PauseClick,
        Precision,
        SlowTime,
        Target,
        Reload
    }

    /// <summary>
    /// The values double as indices into _PowerButtonList and _PowerCounterTextList, so both arrays
    /// must be ordered PRECISION, SLOWTIME, TARGET, RELOAD.
    /// </summary>
    public enum PowerUpType
    {
        PRECISION,
        SLOWTIME,
        TARGET,
        RELOAD
    }

    public delegate void HudEventDelegate(HudEvent event_);

    public delegate void ScopeValueChangeDelegate(float value_);

    public delegate void HudButtonClickDelegate(string buttonName_);

    public delegate void GamePauseDelegate(bool pasue_);

    #endregion HUD_BUTTONS

    /// <summary>
    /// Shows remaining rounds over total rounds: with sClip 10 and bulletCount_ 3 the text reads
    /// "7/10". InitHud calls it with 0 to show a full clip.
    /// </summary>
    public void cbOnBulletUsedReceiver(int bulletCount_)
    {
        _MagzineCounter.text = (HeroScript.HeroAttributes.sClip - bulletCount_).ToString() + "/" +
                               HeroScript.HeroAttributes.sClip;
    }

    /// <summary>
    /// Inspector table from a HudObjects value to the GameObject it toggles. ShowHudObject and
    /// HideHudObject use the first matching entry.
    /// </summary>
    [SerializeField]
    private List<HudObjectContainer> _HudObjectContainerList = new List<HudObjectContainer>();

    /// <summary>
    /// Layouts that OnGameStateChange applies. Zoom comes from ShowScope; the other layouts come
    /// from the current weapon type.
    /// </summary>
    public enum HudGameState
    {
        Melee,
        Shoot,
        Zoom,
        Throwable
    }

    /// <summary>
    /// Serializable so each pairing can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class HudObjectContainer
    {
        [SerializeField] private GameObject _ButtonObject;
        [SerializeField] private HudObjects _HudObjectType;

        public GameObject ButtonObject
        {
            get { return _ButtonObject; }
            set { _ButtonObject = value; }
        }

        public HudObjects HudObjectType
        {
            get { return _HudObjectType; }
            set { _HudObjectType = value; }
        }
    }

    /// <summary>
    /// The first four values are power-up buttons and the rest are other HUD widgets. Each value
    /// passed to ShowHudObject or HideHudObject needs an entry in _HudObjectContainerList.
    /// </summary>
    public enum HudObjects
    {
        PrecisionPower,
        TargetPower,
        SlowTimePower,
        ReloadPower,

        ZoomSlider,
        ShootButton,
        CrosshairObject,
        CollectableObjects,
        GunButtonObject,
        MagzineCountobject
    }

    /// <summary>
    /// Lazy lookup that searches the scene only while the cached reference is null. It therefore
    /// also works before Start has run, or after the hero object was destroyed.
    /// </summary>
    public HeroScript HeroRef
    {
        get
        {
            if (mHeroRef == null)
            {
                mHeroRef = FindObjectOfType<HeroScript>();
            }

            return mHeroRef;
        }
    }

    #region CALLBACKS

    public bool ScopeFlag
    {
        get { return mScopeFlag; }
    }

    public bool PrecisonFlag
    {
        get { return mPrecisonFlag; }
    }

    public Text TimerText
    {
        get
        {
            return _TimerText;
        }
        set
        {
            _TimerText = value;
        }
    }

    public List<PrecisionMarkHandler> PrecisionMarkList
    {
        get { return mPrecisionMarkList; }
    }

    /// <summary>
    /// These subscriptions mirror OnDisable exactly; without the removals, each re-enable would add
    /// another copy of every handler.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        OnEvent += cbEventReceiver;
        OnScopeValueChange += cbScopeValueChangeReceiver;
        MissionManager.OnMissionEvent += OnMissionEventResult;
        MissionManager.OnMissionManagerTimerEvent += CbMissioManagerTimerEventreceiver;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent += OnUmbrellaButtonClickedEventReceiver;
        HeroScript.WeaponGun.OnBulletUsed += cbOnBulletUsedReceiver;
        InterruptHandler.OnApplicationPauseEvent += CbOnApplicationPause;
        // The IAP lists may not be loaded yet. The Count > 16 guard makes index 16 readable, and
        // any exception is only logged so the subscriptions above stay in place.
        try
        {
            if (IAPAdapter.Instance._Coinlist != null && IAPAdapter.Instance._Coinlist.Count > 16)
            {
                BigpackText = IAPAdapter.Instance._Coinlist[16];
                pricisiontext = IAPAdapter.Instance._Coinlist[12];
                targettext = IAPAdapter.Instance._Coinlist[14];
                Reloadtext = IAPAdapter.Instance._Coinlist[15];
                Slowtimetext = IAPAdapter.Instance._Coinlist[13];
                BigpackCurrency = IAPAdapter.Instance._Currency[16];
                PrecisionCurrency = IAPAdapter.Instance._Currency[12];
                ReloadCurrency = IAPAdapter.Instance._Currency[15];
                TargetCurrency = IAPAdapter.Instance._Currency[14];
                slowtimeCurrency = IAPAdapter.Instance._Currency[13];
            }
        }
        catch (Exception e)
        {
            Debug.Log("OnEnable error:" + e.ToString());
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        OnEvent -= cbEventReceiver;
        OnScopeValueChange -= cbScopeValueChangeReceiver;
        MissionManager.OnMissionEvent -= OnMissionEventResult;
        MissionManager.OnMissionManagerTimerEvent -= CbMissioManagerTimerEventreceiver;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent -= OnUmbrellaButtonClickedEventReceiver;
        HeroScript.WeaponGun.OnBulletUsed -= cbOnBulletUsedReceiver;
        InterruptHandler.OnApplicationPauseEvent -= CbOnApplicationPause;
    }
    #endregion CALLBACKS

    #region MonoBehaviour

    /// <summary>
    /// Order matters here: the mark list must exist before InstantiatePrecesionMark fills it, and
    /// mAnimator must be fetched before SetEnterAnimation. The Show/Hide pair leaves the HUD
    /// hidden; InitHud shows it again only if the hero is already aiming.
    /// </summary>
    private void Start()
    {
        mMissionManagerRef = FindObjectOfType<MissionManager>();
        mAnimator = GetComponent<Animator>();
        _ScopeGO.SetActive(false);
        mCamHandler = FindObjectOfType<CamHandler>();
        mHeroRef = FindObjectOfType<HeroScript>();
        mPrecisionMarkList = new List<PrecisionMarkHandler>();
        // Five marks are made up front; during precision, more are added one at a time if more
        // humans qualify.
        InstantiatePrecesionMark(5);
        HidePauseScreen();
        ShowHudScreen();
        HideHudScreen();
        SetEnterAnimation();
        _UmbrellaMenuRef.HideUmBrella(false);
        UpdatePowerButtonTextData();
        UpdateTargetText();
        InitHud();
    }

    #region InitHud

    /// <summary>
    /// Creates maxNumber_ marks under the HUD parent, centred and at unit scale, then adds their
    /// handlers to the pool and hides them. Parenting under the HUD makes the marks vanish whenever
    /// the HUD is hidden.
    /// </summary>
    private void InstantiatePrecesionMark(int maxNumber_)
    {
        mLastInstantiatedPrecisionMark = null;
        for (int i = 0; i < maxNumber_; i++)
        {
            mLastInstantiatedPrecisionMark = Instantiate(mPrecisionMarkPrefab);
            mLastInstantiatedPrecisionMark.GetComponent<RectTransform>().SetParent(_HUDScreenParent.transform);
            mLastInstantiatedPrecisionMark.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
            mLastInstantiatedPrecisionMark.GetComponent<RectTransform>().localScale = Vector3.one;
            mPrecisionMarkList.Add(mLastInstantiatedPrecisionMark.GetComponent<PrecisionMarkHandler>());
            mLastInstantiatedPrecisionMark.GetComponent<PrecisionMarkHandler>().HideMark();
        }
    }

    /// <summary>
    /// Resets the magazine text to a full clip and picks the layout that matches the current weapon
    /// type. Any other weapon type leaves the layout as it is.
    /// </summary>
    private void InitHud()
    {
        _UmbrellaMenuRef.UpdateWeaponButton();
        cbOnBulletUsedReceiver(0);
        if (HeroRef.CurrWeapon.Type == HeroScript.WeaponType.Melee)
        {
            OnGameStateChange(HudGameState.Melee);
        }
        else if (HeroRef.CurrWeapon.Type == HeroScript.WeaponType.Gun)
        {
            OnGameStateChange(HudGameState.Shoot);
        }
        else if (HeroRef.CurrWeapon.Type == HeroScript.WeaponType.Throwable)
        {
            OnGameStateChange(HudGameState.Throwable);
        }

        // When the hero is already aiming, the HUD is shown and the reachable navigation points
        // around the player's location are re-activated.
        if (HeroAnimData.IsInAimState())
        {
            ShowHudScreen();
            HeroRef.DirNavHandler.CurrPlayerLocation.ActivateReachableLocations();
            HeroRef.DirNavHandler.PlayerReachedAtDestination();
        }
    }

    #endregion InitHud

    /// <summary>
    /// PowerupUpdate runs only while a timed power is active; the reload power has no timer.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (mSlowTimeFlag || mPrecisonFlag || mTargetHintFlag)
        {
            PowerupUpdate();
        }
    }

    #endregion MonoBehaviour

    #region HandlePower

    /// <summary>
    /// Each active power checks its own end conditions, and several powers can run at the same
    /// time.
    /// </summary>
    public void PowerupUpdate()
    {
        if (mSlowTimeFlag)
        {
            // Time.unscaledTime keeps advancing while paused, so the start time is pushed forward
            // by each paused frame. For example, if slow time started at 100 with _MaxSlowTime 5
            // and the game was paused for 3 seconds, the start becomes 103 and slow time ends at
            // 108.
            if (mIsPauseScreenOn)
            {
                mStartTime += Time.unscaledDeltaTime;
            }

            mSlowTimer = Time.unscaledTime - mStartTime;
            // Slow time also ends early when the hero is neither aiming nor reloading, or when the
            // mission is over. The time scale then returns to 1 and the button is re-enabled.
            if (mSlowTimer >= _MaxSlowTime || (!HeroAnimData.IsInAimState() && !HeroAnimData.IsInReloadState()) || HeroRef.MissionManagerRef.GameOver)
            {
                Time.timeScale = 1;
                mSlowTimeFlag = false;
                EnablePowerButton(PowerUpType.SLOWTIME);
            }
        }

        if (mPrecisonFlag)
        {
            // i is the next free mark. Each visible, qualifying human takes one mark, going
            // through all five crowds in turn.
            int i = 0;
            
            foreach (GameObject go in mMissionManagerRef.defenceCrowd)   
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (ShowPrecisionCircle(go.GetComponentInChildren<Human>(), i))
                    i++;
            }
            foreach (GameObject go in mMissionManagerRef.enemyCrowd)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (ShowPrecisionCircle(go.GetComponentInChildren<Human>(), i))
                    i++;
            }
            foreach (GameObject go in mMissionManagerRef.helperCrowd)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (ShowPrecisionCircle(go.GetComponentInChildren<Human>(), i))
                    i++;
            }
            foreach (GameObject go in mMissionManagerRef.normalCrowd)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (ShowPrecisionCircle(go.GetComponentInChildren<Human>(), i))
                    i++;
            }
            foreach (GameObject go in mMissionManagerRef.victimCrowd)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (ShowPrecisionCircle(go.GetComponentInChildren<Human>(), i))
                    i++;
            }

            // Hides leftover marks from earlier frames beyond those used now. For example, if 3 of
            // 5 marks are used, indices 3 and 4 are hidden if they are active.
            for (; i < mPrecisionMarkList.Count; i++)
            {
                if (mPrecisionMarkList[i].IsActive)
                    mPrecisionMarkList[i].HideMark();
            }

            mPrecisionTimer += Time.deltaTime;
            // Besides the timer, switching away from the gun, leaving both the aim and reload
            // states, or game over also ends precision and hides every mark.
            if (mPrecisionTimer >= _MaxPrecisionTime ||  (!HeroAnimData.IsInAimState() && !HeroAnimData.IsInReloadState()) || 
                    HeroRef.CurrWeapon.Type != HeroScript.WeaponType.Gun || HeroRef.MissionManagerRef.GameOver)
            {
                for (i = 0; i < mPrecisionMarkList.Count; i++)
                {
                    if (mPrecisionMarkList[i].IsActive)
                        mPrecisionMarkList[i].HideMark();
                }

                mPrecisonFlag = false;
                EnablePowerButton(PowerUpType.PRECISION);
            }
        }

        if (mTargetHintFlag)
        {
            // Scaled time, so the hint lasts longer in real seconds during slow time and does not
            // advance while paused.
            mTargetHintTimer += Time.deltaTime;
            if (mTargetHintTimer >= _MaxTargetHintTime)
            {
                mTargetHintFlag = false;
                
                // The highlight is cleared on every enemy that has a Human, whether that enemy is
                // active or not.
                foreach (GameObject go in mMissionManagerRef.enemyCrowd)
                {
                    Human h = go.GetComponentInChildren<Human>();
                    if (h != null)
                        h.PresenceNormal();
                 }

                EnablePowerButton(PowerUpType.TARGET);
            }
        }
    }

    /// <summary>
    /// Returns true when it placed the mark at currIndex, which tells the caller to advance its
    /// index. Missing or dead humans are skipped.
    /// </summary>
    public bool ShowPrecisionCircle(Human h, int currIndex)
    {
        if (h == null || h.IsDead)
        {
            return false;
        }

        // A point 0.9 units up the human's local Y axis is projected to the screen. The Vector2
        // keeps x and y, and the polygon collider tests it as a 2D point.
        mLocalPoint = mCamHandler.CameraMain.WorldToScreenPoint(h.transform.TransformPoint(0, .9f, 0));
        if (mPolyCollider.OverlapPoint(mLocalPoint))
        {
            // A second ray, through a point 0.5 units up, checks line of sight. A first hit on any
            // layer other than 11 rejects the human, while no hit within 1000 units lets it
            // through.
            mRay = mCamHandler.CameraMain.ScreenPointToRay(mCamHandler.CameraMain.WorldToScreenPoint(h.transform.TransformPoint(0, .5f, 0)));
            if (Physics.Raycast(mRay, out mHit, 1000))
            {
                if (mHit.collider.gameObject.layer != 11)
                {
                    return false;
                }
            }

            mSelectedForPrecisionAttack = h;
            // currIndex can reach Count but never exceed it, because the caller raises it by one
            // per true result. Adding one mark therefore keeps the index valid.
            if (currIndex == mPrecisionMarkList.Count)
            {
                InstantiatePrecesionMark(1);
            }

            if (!(mPrecisionMarkList[currIndex].gameObject.activeInHierarchy))
            {
                mPrecisionMarkList[currIndex].gameObject.SetActive(true);
            }

            mPrecisionMarkList[currIndex].SetTarget(mSelectedForPrecisionAttack.transform, mCamHandler.CameraMain);
            return true;
        }

        return false;
    }

    #endregion HandlePower

    /// <summary>
    /// Wired to the slider. It forwards the value to every OnScopeValueChange listener and closes
    /// the umbrella menu if it is open.
    /// </summary>
    public void cbScopeValueChange()
    {
        OnScopeValueChange(_ScopeSlider.value);
        if (_UmbrellaMenuRef.IsUmbrellaShow)
        {
            _UmbrellaMenuRef.HideUmBrella(false);
        }
    }

    /// <summary>
    /// ShowScope and HideScope keep mScopeFlag, the two overlays and the layout in step. HideScope
    /// always returns to the Shoot layout.
    /// </summary>
    public void ShowScope()
    {
        mScopeFlag = true;
        _CrossHairGO.SetActive(false);
        _ScopeGO.SetActive(true);
        OnGameStateChange(HudGameState.Zoom);
    }

    public void HideScope()
    {
        mScopeFlag = false;
        _CrossHairGO.SetActive(true);
        _ScopeGO.SetActive(false);
        OnGameStateChange(HudGameState.Shoot);
    }
    /// <summary>
    /// These two methods toggle only the camera handler's CameraStability component; the crosshair
    /// objects are not touched.
    /// </summary>
    public void ShowCrosHair()
    {
        mCamHandler.CameraStability.enabled = true;
    }
    public void HideCrossHair()
    {
        mCamHandler.CameraStability.enabled = false;
    }

    #region health_ui

    public void ActivateScopeSlider(bool flag_)
    {
        _ScopeSlider.interactable = flag_;
    }

    #endregion health_ui

    #region HANDLE_BUTTON_CLICKS

    /// <summary>
    /// Dispatch works by the clicked object's name. The weapon toggle and unmatched names do
    /// nothing here but are still broadcast below.
    /// </summary>
    public void cbClickButton(GameObject go_)
    {
        switch (go_.name)
        {
            case BTN_NAME_CROUCH_TOGGLE:
                // OnEvent is invoked without a null check; while this screen is enabled it holds
                // cbEventReceiver.
                OnEvent(HudEvent.CrouchToggle);
                break;

            case BTN_NAME_SHOOT:
                OnEvent(HudEvent.Shoot);
                break;

            case BTN_NAME_WEAPON_TOGGLE:
                break;

            case BTN_NAME_P_UP_PRECISION:
                HandlePrecisionPower();
                break;

            case BTN_NAME_P_UP_SLOW_TIME:
                HandleSlowTimePower();
                break;

            case BTN_NAME_P_UP_TARGET:
                HandleTargetPower();
                break;

            case BTN_NAME_P_UP_RELOAD:
                HandleReloadPower();
                break;

            case BTN_NAME_PAUSE:
                PauseGame();
                break;

            default:
                break;
        }

        if (OnHudButtonClick != null)
        {
            OnHudButtonClick(go_.name);
        }
    }

    /// <summary>
    /// Subscribed to OnEvent in OnEnable; with an empty body, the subscription only keeps the
    /// delegate non-null for the unchecked invokes.
    /// </summary>
    public void cbEventReceiver(HudEvent event_)
    {
    }

    #endregion HANDLE_BUTTON_CLICKS

    #region HUD_CALLBACKS

    /// <summary>
    /// Shows the value as a magnification label: 0.25 becomes "25x" and 1 becomes "100x".
    /// </summary>
    public void cbScopeValueChangeReceiver(float value_)
    {
        _ScopeText.text = (value_ * 100).ToString("0") + "x";
        HandleSCopeSlideSound(value_);
    }

    /// <summary>
    /// Zoom-out plays every time the value is exactly 0 and re-arms the flag. Zoom-in plays once on
    /// the first non-zero value after that.
    /// </summary>
    private void HandleSCopeSlideSound(float value_)
    {
        if (value_ == 0f)
        {
            isSliderSoundPlayed = false;
            SoundManager.Instance.PlaySFXSound(SoundManager.SFX.ZOOM_OUT, false);
        }
        else
        {
            if (!isSliderSoundPlayed)
            {
                isSliderSoundPlayed = true;
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.ZOOM_IN, false);
            }
        }
    }

    #endregion HUD_CALLBACKS

    public float GetScopeValue()
    {
        return _ScopeSlider.value;
    }

    #region UIScreen methods

    public bool IsPauseScreenOn
    {
        get { return mIsPauseScreenOn; }
        set { mIsPauseScreenOn = value; }
    }

    /// <summary>
    /// A back press pauses by simulating a click on the pause button object, which works only if
    /// that object's name equals BTN_NAME_PAUSE. When already paused, it resumes instead. It
    /// returns null in both cases.
    /// </summary>
    protected override StateInfo BackState()
    {
        if (!mIsPauseScreenOn)
        {
            cbClickButton(_PauseButtonParent);
        }
        else
        {
            ResumeGame();
        }

        return null;
    }

    /// <summary>
    /// Fires the animator trigger named after initState.
    /// </summary>
    public override void SetEnterAnimation()
    {
        mAnimator.SetTrigger(initState.ToString());
    }

    /// <summary>
    /// The target state is cached in StateController before the exit trigger plays.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
            StateController.Instance.CachedState = state_;
            mAnimator.SetTrigger(AnimationStates.Exit.ToString());
        
    }

    #endregion UIScreen methods

    #region PAUSE_SCREEN

    public void HideHudScreen()
    {
        _HUDScreenParent.SetActive(false);
    }

    public void ShowHudScreen()
    {
        _HUDScreenParent.SetActive(true);
    }

    public void HidePauseScreen()
    {
        _PauseScreenParent.SetActive(false);
    }

    public void ShowPauseScreen()
    {
        count++;
        _PauseScreenParent.SetActive(true);
    }

    /// <summary>
    /// Does nothing once the game is over. Every fifth call resets the counter and calls the ad
    /// adapter. Freezing time, disabling the camera handler and zeroing the active animator's speed
    /// together stop play, and ResumeGame undoes each of these.
    /// </summary>
    private void PauseGame()
    {
        if (mMissionManagerRef.GameOver)
        {
            return;
        }

        if (OnGamePause != null) { OnGamePause(true); }
        pauseClickCounter++;
        Debug.Log("pauseClickCounter " + pauseClickCounter);
        if (pauseClickCounter >= 5)
        {
            Debug.Log("pauseClickCounter inside " + pauseClickCounter);
            pauseClickCounter = 0;
            HeyZapAdapter.Instance.ShowHeyZap();
        }
        mIsPauseScreenOn = true;
        HideHudScreen();
        ShowPauseScreen();
        Time.timeScale = 0;
        mCamHandler.enabled = false;
        // Only the animator for the current view is frozen; the other one keeps its speed.
        if (HeroRef.IsInFirstPersionView)
        {
            FpsHandler.Instance.Anim.speed = 0;
        }
        else
        {
            HeroRef.Anim.speed = 0;
        }
    }

    /// <summary>
    /// Restores a 0.1 time scale if slow time is still running, because its unscaled timer carries
    /// on across the pause; otherwise the scale goes back to 1.
    /// </summary>
    public void ResumeGame()
    {
        mCamHandler.enabled = true;
        if (OnGamePause != null) { OnGamePause(false); }
        if (mSlowTimeFlag)
        {
            Time.timeScale = .1f;
        }
        else
        {
            Time.timeScale = 1;
        }
        mIsPauseScreenOn = false;
        ShowHudScreen();
        HidePauseScreen();
        if (HeroRef.IsInFirstPersionView)
        {
            FpsHandler.Instance.Anim.speed = 1;
        }
        else
        {
            HeroRef.Anim.speed = 1;
        }
    }

    /// <summary>
    /// With sceneLoad_ set, the target is stored as the next scene state and the screen exits to
    /// Loading; otherwise it exits straight to screenState_.
    /// </summary>
    public void LoadScreen(StateInfo screenState_, bool sceneLoad_ = false)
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
    /// Mission end freezes time and hides navigation. Failure also stops the camera handler, and
    /// the hero animation if the hero is running. Success starts the celebration instead.
    /// </summary>
    private void OnMissionEventResult(MissionManager.MissionEvent missionEvent_, GameObject go_)
    {
        switch (missionEvent_)
        {
            case MissionManager.MissionEvent.MissionFail:
                HeroRef.DirNavHandler.gameObject.SetActive(false);
                mCamHandler.enabled = false;
                Time.timeScale = 0;
                LoadScreen(UIScreenState.MissionLose);
                if (HeroAnimData.IsInRunningState())
                {
                    mHeroRef.Anim.speed = 0;
                    Debug.Log("OnMissionEventResult");
                }
                break;

            case MissionManager.MissionEvent.MissionSuccess:
                HeroRef.DirNavHandler.gameObject.SetActive(false);
                Time.timeScale = 0;
                LoadScreen(UIScreenState.MissionWin);
                HeroRef.GoToCelebrationMode();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Waits five seconds of unscaled time, counted only on frames where timeScale is non-zero so
    /// pauses do not count. It then runs the same steps as the success branch above.
    /// </summary>
    private IEnumerator HandleMissionWin()
    {
        float time = 5, count = 0;
        while (count < time)
        {
            if (Time.timeScale != 0)
            {
                count += Time.unscaledDeltaTime;
            }

            yield return null;
        }
        Time.timeScale = 0;
        LoadScreen(UIScreenState.MissionWin);
        HeroRef.GoToCelebrationMode();
    }

    /// <summary>
    /// Same wait as HandleMissionWin, followed by the failure steps but without the navigation or
    /// animator changes.
    /// </summary>
    private IEnumerator HandleMissionLose()
    {
        float time = 5, count = 0;
        while (count < time)
        {
            if (Time.timeScale != 0)
            {
                count += Time.unscaledDeltaTime;
            }

            yield return null;
        }
        mCamHandler.enabled = false;
        Time.timeScale = 0;
        LoadScreen(UIScreenState.MissionLose);
    }

    #endregion PAUSE_SCREEN

    // Umbrella methods
    public void OnUmBrellaButtonClicked()
    {
        // Toggles the umbrella menu between shown and hidden.
        if (_UmbrellaMenuRef.IsUmbrellaShow)
        {
            _UmbrellaMenuRef.HideUmBrella();
        }
        else
        {
            _UmbrellaMenuRef.ShowUmBrella();
        }
    }

    #region PowerHandle

    /// <summary>
    /// In-memory precision count used only in power-up FTUE missions. UpdatePowerButtonTextData
    /// displays it, and it is never saved.
    /// </summary>
    private int mFakePrecisionPowerUp = 1;

    /// <summary>
    /// There are three paths. An FTUE mission uses the fake count; otherwise a saved count above 0
    /// starts precision; an empty count leads to the purchase flow.
    /// </summary>
    private void HandlePrecisionPower()
    {
        // Handle FTUE Mission
        if (ChapterDBManager.Instance != null && ChapterDBManager.Instance.IsPowerUpFTUEMission())
        {
            // The FTUE branch decrements the fake count, presses the umbrella gun button and then
            // starts precision the same way as the normal path.
            mFakePrecisionPowerUp--;
            UpdatePowerButtonTextData();

            _UmbrellaMenuRef.OnUmbGunButtonClicked();
            mPrecisonFlag = true;
            mPrecisionTimer = 0;
            EnablePowerButton(PowerUpType.PRECISION, false);
        }
        else
        {
            // Usage is recorded before the stored count is decremented, and the analytics event
            // then reports the count left.
            var prec = SavedData.GetData(SavedData.INT_PREF.PREF_POWER_PRECISION);
            if (prec != 0)
            {
                //Custom event for precission
                PrecisionUsed();
                SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_PRECISION, --prec);
                UpdatePowerButtonTextData();

                mPrecisonFlag = true;
                mPrecisionTimer = 0;
                EnablePowerButton(PowerUpType.PRECISION, false);
                powerUpUsedEvent("PRECISION", SavedData.GetData(SavedData.INT_PREF.PREF_POWER_PRECISION));
            }
            else
            {
                //Check internet available of not
                if (CheckforInternet())
                {
                    //Custum event for event when get_more_power_click.
                    CommonAnalyticAdapter.Instance.LogEventWithParams("IG PP PowerUp", new Dictionary<string, object>()
                    {
                        {"PowerUp_Name", "PRECISION"}
                         
                     });

                    // Reached only when CheckforInternet has confirmed a connection; when offline,
                    // that method has already shown its own popup and paused.
                    var popup = PopupManager.Instance.ShowPopup("PfGetMorePowerUp",
                       ResultPrecision, true) as GetMorePowerUpPopup;
                    // The small pack uses this power's own quantity and price. Every big-pack
                    // field shows the same BigpackText quantity and the BigpackCurrency price.
                    popup.SetSmallPack(BonusPowerGiftPopup.EnumBonusGift.Pricision);
                    popup.SmallPack(pricisiontext);
                    popup.Pricision(BigpackText);
                    popup.Target(BigpackText);
                    popup.SlowTime(BigpackText);
                    popup.Reload(BigpackText);
                    popup.ButtonSmallPackText = PrecisionCurrency;
                    popup.ButtonBigPackText = BigpackCurrency;
                    // Pauses only if not already paused, so the pause counter and the ad check are
                    // not triggered twice.
                    if (!mIsPauseScreenOn)
                    {
                        PauseGame();
                    }
                    
                }
                
            }
        }

    }

    /// <summary>
    /// Time slows to a 0.1 scale and the start is taken in unscaled time, so PowerupUpdate measures
    /// real seconds rather than slowed ones.
    /// </summary>
    private void HandleSlowTimePower()
    {
        var slo = SavedData.GetData(SavedData.INT_PREF.PREF_POWER_SLOWTIME);
        if (slo != 0)
        {
            //Custom event for slowtime
            SlowtimeUsed();
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_SLOWTIME, --slo);

            UpdatePowerButtonTextData();
            
            mSlowTimeFlag = true;
            mSlowTimer = 0;
            Time.timeScale = .1f;
            mStartTime = Time.unscaledTime;
            EnablePowerButton(PowerUpType.SLOWTIME, false);
            powerUpUsedEvent("SLOWTIME", SavedData.GetData(SavedData.INT_PREF.PREF_POWER_SLOWTIME));
        }
        else
        {
            //Check Internet connection is availbale or not
            if (CheckforInternet())
            {
                //cluster event for get_more_power_click
                CommonAnalyticAdapter.Instance.LogEventWithParams("IG PP PowerUp", new Dictionary<string, object>()
                {
                    {"PowerUp_Name", "SLOWTIME" }
                         
                 });

                var popup = PopupManager.Instance.ShowPopup("PfGetMorePowerUp",
                       ResultSlowtime, true) as GetMorePowerUpPopup;
                popup.SetSmallPack(BonusPowerGiftPopup.EnumBonusGift.SlowTime);
                popup.SmallPack(Slowtimetext);
                popup.Pricision(BigpackText);
                popup.Target(BigpackText);
                popup.SlowTime(BigpackText);
                popup.Reload(BigpackText);
                popup.ButtonSmallPackText = slowtimeCurrency;
                popup.ButtonBigPackText = BigpackCurrency;
                if (!mIsPauseScreenOn)
                {
                    PauseGame();
                }
            }
        }
    }

    /// <summary>
    /// Reload has no duration: it raises HudEvent.Reload for listeners and leaves its own button
    /// enabled.
    /// </summary>
    private void HandleReloadPower()
    {
        var rel = SavedData.GetData(SavedData.INT_PREF.PREF_POWER_RELOAD);
        if (rel != 0)
        {
            //Custom event for Reload
            ReloadUsed();
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_RELOAD, --rel);
            UpdatePowerButtonTextData();

            OnEvent(HudEvent.Reload);
            powerUpUsedEvent("RELOAD", SavedData.GetData(SavedData.INT_PREF.PREF_POWER_RELOAD));
        }
        else
        {
            //Check Internet Connection Availbale or Not
            if (CheckforInternet())
            {
                //cluster event for get_more_powerup_click
                CommonAnalyticAdapter.Instance.LogEventWithParams("IG PP PowerUp", new Dictionary<string, object>()
                {
                    {"PowerUp_Name", "RELOAD" }
                         
                 });

                var popup = PopupManager.Instance.ShowPopup("PfGetMorePowerUp",
                       ResultReload, true) as GetMorePowerUpPopup;
                popup.SetSmallPack(BonusPowerGiftPopup.EnumBonusGift.Reload);
                popup.SmallPack(Reloadtext);
                popup.Pricision(BigpackText);
                popup.Target(BigpackText);
                popup.SlowTime(BigpackText);
                popup.Reload(BigpackText);
                popup.ButtonSmallPackText = ReloadCurrency;
                popup.ButtonBigPackText = BigpackCurrency;
                if (!mIsPauseScreenOn)
                {
                    PauseGame();
                }
            }
        }
    }

    /// <summary>
    /// Target highlighting lasts until PowerupUpdate's scaled timer reaches _MaxTargetHintTime, at
    /// which point the button is re-enabled.
    /// </summary>
    private void HandleTargetPower()
    {
        var tar = SavedData.GetData(SavedData.INT_PREF.PREF_POWER_TARGET);
        if (tar != 0)
        {
            //Custom event for target
            TargetUsed();
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_TARGET, --tar);
            UpdatePowerButtonTextData();

            mTargetHintFlag = true;
            mTargetHintTimer = 0;
            EnablePowerButton(PowerUpType.TARGET, false);
            // Highlighting is applied to every enemy whose Human is found, and cleared on the same
            // list when the hint ends.
            foreach (GameObject go in mMissionManagerRef.enemyCrowd)
            {
                Human h = go.GetComponentInChildren<Human>();
                if (h != null)
                    h.PresenceHighLight();
            }
            powerUpUsedEvent("TARGET", SavedData.GetData(SavedData.INT_PREF.PREF_POWER_TARGET));
        }
        else
        {
            //Check Internet is availble or not
            if (CheckforInternet())
            {
                //cluster event for  get_more_power_clicked
                CommonAnalyticAdapter.Instance.LogEventWithParams("IG PP PowerUp", new Dictionary<string, object>()
                {
                    {"PowerUp_Name", "TARGET" }
                         
                 });

                var popup = PopupManager.Instance.ShowPopup("PfGetMorePowerUp",
                       ResultTarget, true) as GetMorePowerUpPopup;
                popup.SetSmallPack(BonusPowerGiftPopup.EnumBonusGift.Target);
                popup.SmallPack(targettext);
                popup.Pricision(BigpackText);
                popup.Target(BigpackText);
                popup.SlowTime(BigpackText);
                popup.Reload(BigpackText);
                popup.ButtonSmallPackText = TargetCurrency;
                popup.ButtonBigPackText = BigpackCurrency;
                if (!mIsPauseScreenOn)
                {
                    PauseGame();
                }
            }
        }
    }


    /// <summary>
    /// To Update the Button Counter default counter is 0
    /// </summary>
    public void UpdatePowerButtonTextData()
    {
        // In power-up FTUE missions, precision shows the fake count and the other powers show 0;
        // otherwise each label reads its saved count.
        if (ChapterDBManager.Instance != null && ChapterDBManager.Instance.IsPowerUpFTUEMission())
        {
            for (int i = 0; i < _PowerCounterTextList.Length; i++)
            {
                // Each index is cast to PowerUpType, so label i belongs to that power. Labels past
                // index 3 match no case and are left unchanged.
                switch ((PowerUpType)i)
                {
                    case PowerUpType.PRECISION:
                        _PowerCounterTextList[0].text = mFakePrecisionPowerUp.ToString();
                        break;

                    case PowerUpType.SLOWTIME:
                        _PowerCounterTextList[1].text = 0.ToString();
                        break;

                    case PowerUpType.TARGET:
                        _PowerCounterTextList[2].text = 0.ToString();
                        break;

                    case PowerUpType.RELOAD:
                        _PowerCounterTextList[3].text = 0.ToString();
                        break;
                }
            }
        }
        else
        {
            for (int i = 0; i < _PowerCounterTextList.Length; i++)
            {
                switch ((PowerUpType)i)
                {
                    case PowerUpType.PRECISION:
                        _PowerCounterTextList[0].text =
                          SavedData.GetData(SavedData.INT_PREF.PREF_POWER_PRECISION).ToString();
                        break;

                    case PowerUpType.SLOWTIME:
                        _PowerCounterTextList[1].text =
                            SavedData.GetData(SavedData.INT_PREF.PREF_POWER_SLOWTIME).ToString();
                        break;

                    case PowerUpType.TARGET:
                        _PowerCounterTextList[2].text =
                          SavedData.GetData(SavedData.INT_PREF.PREF_POWER_TARGET).ToString();
                        break;

                    case PowerUpType.RELOAD:
                        _PowerCounterTextList[3].text =
                        SavedData.GetData(SavedData.INT_PREF.PREF_POWER_RELOAD).ToString();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Indexed by enum value, so PRECISION is button 0 and RELOAD is button 3.
    /// </summary>
    public void EnablePowerButton(PowerUpType powerType_, bool enable_ = true)
    {
        _PowerButtonList[(int)powerType_].interactable = enable_;
    }

    /// <summary>
    /// Builds the mission target label from ChapterDBManager; without that instance, the label
    /// keeps its scene text.
    /// </summary>
    private void UpdateTargetText()
    {
        if (ChapterDBManager.Instance != null)
        {
            _TargetText.text = "TARGET: " + ChapterDBManager.Instance.getTargetText(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex,
                ChapterDBManager.Instance.currentMission);
        }
    }

    #endregion PowerHandle

    /// <summary>
    /// FTUE missions return immediately, so no layout change happens there.
    /// </summary>
    public void OnGameStateChange(HudGameState hudGameState_)
    {
        // Hack for FTUE
        if (ChapterDBManager.Instance != null && ChapterDBManager.Instance.ISFTUEMission())
        {
            return;
        }

        switch (hudGameState_)
        {
            // Melee and Throwable use the same layout. The gun switch, collectables, slow time and
            // target are shown; zoom, shoot, crosshair, magazine, precision and reload are hidden.
            case HudGameState.Melee:
                ShowHudObject(HudObjects.GunButtonObject);
                ShowHudObject(HudObjects.CollectableObjects);
                ShowHudObject(HudObjects.SlowTimePower);
                ShowHudObject(HudObjects.TargetPower);

                HideHudObject(HudObjects.ZoomSlider);
                HideHudObject(HudObjects.ShootButton);
                HideHudObject(HudObjects.CrosshairObject);
                HideHudObject(HudObjects.MagzineCountobject);
                HideHudObject(HudObjects.PrecisionPower);
                HideHudObject(HudObjects.ReloadPower);
                break;

            // Shoot shows every widget.
            case HudGameState.Shoot:
                ShowHudObject(HudObjects.GunButtonObject);
                ShowHudObject(HudObjects.CollectableObjects);
                ShowHudObject(HudObjects.ZoomSlider);
                ShowHudObject(HudObjects.ShootButton);
                ShowHudObject(HudObjects.CrosshairObject);
                ShowHudObject(HudObjects.MagzineCountobject);
                ShowHudObject(HudObjects.SlowTimePower);
                ShowHudObject(HudObjects.TargetPower);
                ShowHudObject(HudObjects.PrecisionPower);
                ShowHudObject(HudObjects.ReloadPower);

                break;

            // Zoom keeps the combat and power widgets but hides the gun switch, collectables and
            // crosshair.
            case HudGameState.Zoom:
                ShowHudObject(HudObjects.ShootButton);
                ShowHudObject(HudObjects.ZoomSlider);
                ShowHudObject(HudObjects.SlowTimePower);
                ShowHudObject(HudObjects.TargetPower);
                ShowHudObject(HudObjects.PrecisionPower);
                ShowHudObject(HudObjects.ReloadPower);
                ShowHudObject(HudObjects.MagzineCountobject);

                HideHudObject(HudObjects.GunButtonObject);
                HideHudObject(HudObjects.CollectableObjects);
                HideHudObject(HudObjects.CrosshairObject);
                break;

            case HudGameState.Throwable:
                ShowHudObject(HudObjects.GunButtonObject);
                ShowHudObject(HudObjects.CollectableObjects);
                ShowHudObject(HudObjects.SlowTimePower);
                ShowHudObject(HudObjects.TargetPower);

                HideHudObject(HudObjects.ZoomSlider);
                HideHudObject(HudObjects.ShootButton);
                HideHudObject(HudObjects.CrosshairObject);
                HideHudObject(HudObjects.MagzineCountobject);
                HideHudObject(HudObjects.PrecisionPower);
                HideHudObject(HudObjects.ReloadPower);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Find returns the first matching container or null. A type with no entry makes these calls
    /// throw, and any duplicates after the first are ignored.
    /// </summary>
    public void HideHudObject(HudObjects hudobjects_)
    {
        _HudObjectContainerList.Find(obj => obj.HudObjectType == hudobjects_).ButtonObject.SetActive(false);
    }

    public void ShowHudObject(HudObjects hudobjects_)
    {
        _HudObjectContainerList.Find(obj => obj.HudObjectType == hudobjects_).ButtonObject.SetActive(true);
    }

    #region UmbrellaEvents

    /// <summary>
    /// Uses the same weapon-to-layout mapping as InitHud; subType_ is ignored.
    /// </summary>
    private void OnUmbrellaButtonClickedEventReceiver(HeroScript.WeaponType weaponType_, System.Object subType_)
    {
        if (weaponType_ == HeroScript.WeaponType.Melee)
        {
            OnGameStateChange(HudGameState.Melee);
        }
        else if (weaponType_ == HeroScript.WeaponType.Gun)
        {
            OnGameStateChange(HudGameState.Shoot);
        }
        else if (weaponType_ == HeroScript.WeaponType.Throwable)
        {
            OnGameStateChange(HudGameState.Throwable);
        }
    }

    #endregion UmbrellaEvents

    #region PowerUsedDataStoringMethods
    /// <summary>
    /// Lifetime usage counters. Each one reads, increments and stores its total, then passes the
    /// new total to AchievementHandler; for example, a stored 4 becomes 5 and UsedPrecision(5) is
    /// called.
    /// </summary>
    private void PrecisionUsed()
    {
        usedPrecision = SavedData.GetData(SavedData.INT_PREF.PREF_USED_PRECISION);
        usedPrecision++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_USED_PRECISION, usedPrecision);
        AchievementHandler.Instance.UsedPrecision(usedPrecision);
    }

    private void TargetUsed()
    {
        usedTarget = SavedData.GetData(SavedData.INT_PREF.PREF_USED_TARGET);
        usedTarget++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_USED_TARGET, usedTarget);
        AchievementHandler.Instance.UsedTarget(usedTarget);
    }

    private void SlowtimeUsed()
    {
        usedSlowtime = SavedData.GetData(SavedData.INT_PREF.PREF_USED_SLOWTIME);
        usedSlowtime++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_USED_SLOWTIME, usedSlowtime);
        AchievementHandler.Instance.UsedSlowtime(usedSlowtime);
    }

    private void ReloadUsed()
    {
        usedReload = SavedData.GetData(SavedData.INT_PREF.PREF_USED_RELOAD);
        usedReload++;
        SavedData.StoreData(SavedData.INT_PREF.PREF_USED_RELOAD, usedReload);
        AchievementHandler.Instance.UsedReload(usedReload);
    }

    #endregion PowerUsedDataStoringMethods

    #region UmbrellaHandle
    public void HudOnUmbGunButtonClicked()
    {
        _UmbrellaMenuRef.OnUmbGunButtonClicked();
    }

    #endregion UmbrellaHandle

    #region UpdateMissionTimer
    /// <summary>
    /// The label stays disabled until the first timer tick arrives.
    /// </summary>
    private void CbMissioManagerTimerEventreceiver(string time_)
    {
        if (!_TimerText.enabled)
        {
            _TimerText.enabled = true;
        }
        _TimerText.text = time_;
    }

    #endregion UpdateMissionTimer


    /// <summary>
    /// Going to the background pauses the game unless it is already paused; coming back does not
    /// resume it.
    /// </summary>
    private void CbOnApplicationPause(bool pause_)
    {
        if (pause_ && !mIsPauseScreenOn)
        {
            PauseGame();
        }
    }
    #region in_app_resultmethods

    /// <summary>
    /// Popup option -1 or 3 closes the popup. Option 1 buys this power's single pack and option 2
    /// the full pack, each after showing the wait popup. Any other option does nothing.
    /// </summary>
    public void ResultPrecision(int pOption)
    {
        if (pOption == -1 || pOption == 3)
        {
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 1)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFirstPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 2)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFullPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Same flow as ResultPrecision, but using the second single-pack purchase.
    /// </summary>
    public void ResultSlowtime(int pOption)
    {
        if (pOption == -1 || pOption == 3)
        {
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 1)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnSecondPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 2)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFullPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Same flow as ResultPrecision, but using the third single-pack purchase.
    /// </summary>
    public void ResultTarget(int pOption)
    {
        if (pOption == -1 || pOption == 3)
        {
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 1)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnThirdPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 2)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFullPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Same flow as ResultPrecision, but using the fourth single-pack purchase.
    /// </summary>
    public void ResultReload(int pOption)
    {
        if (pOption == -1 || pOption == 3)
        {
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 1)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFourthPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 2)
        {
            PleaseWaitPopupCalled();
            CommonIAPAdapter.Instance.OnFullPowerUpButtonClicked();
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Shows the wait popup before a purchase call is made.
    /// </summary>
    public void PleaseWaitPopupCalled()
    {
        GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupWaitInapp",
                ResultPlease, true) as GenericPopup;
        popup.TitleText = "Please Wait...";
    }

    /// <summary>
    /// Only option -1 closes the wait popup.
    /// </summary>
    public void ResultPlease(int option_)
    {
        if (option_ == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Found on first use and then cached.
    /// </summary>
    InternetReachabilityVerifier internetcheck = null;

    /// <summary>
    /// Returns true only when the status is NetVerified. Any other status shows the no-internet
    /// popup and pauses the game (unless already paused), then returns false.
    /// </summary>
    bool CheckforInternet()
    {
        if (internetcheck == null)
        {
            internetcheck = (InternetReachabilityVerifier)FindObjectOfType(typeof(InternetReachabilityVerifier));
        }

        if (internetcheck.status == InternetReachabilityVerifier.Status.NetVerified)
        {
            return true;
        }
        GenericPopup popup = PopupManager.Instance.ShowPopup("PfNointernet",
                ResultNoInternet, true) as GenericPopup;
        popup.BodyText = "Connect To Internet To Get More Power Ups";
        if (!mIsPauseScreenOn)
        {
            PauseGame();
        }
        return false;
    }

    /// <summary>
    /// Options 1 and -1 close the popup, and the game stays paused.
    /// </summary>
    public void ResultNoInternet(int _Options)
    {
        if (_Options == 1 || _Options == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }

    #endregion

    #region Cluster_Events

    /// <summary>
    /// Logs a power-up use with the mission type and chapter joined by an underscore, the mission
    /// number as currentMission + 1 (so 0 becomes 1), the character name, the power name and the
    /// remaining count.
    /// </summary>
    private void powerUpUsedEvent(string powerUpName, int powerupCount)
    {
        int currentMission = ChapterDBManager.Instance.currentMission;
        string mapName = ChapterDBManager.Instance.getActualMissionTypeName(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
        string charDetails = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
        CommonAnalyticAdapter.Instance.LogEventWithParams("IG BT PowerUp", new Dictionary<string, object>()
        {
          {"MissionType_ChapterName", mapName + "_" + MissionDBManager.Instance.getChapterName(ChapterDBManager.Instance.currentChapter)},
          {"Mission_No" , currentMission + 1 },
          {"Character_Level", charDetails },
          {"PowerUp_Used", powerUpName },
          {"PowerUp_Count", powerupCount },
        });
    }
    #endregion
}
