/*
 * Drives the first-person gun hand: its animator states, its placement relative to the camera,
 * scope zoom and the return to third person. HUD events, scope slider changes and location picks
 * arrive through static events that are subscribed only while the hand is enabled. Each frame
 * LateUpdate reads the current state, clears that state's trigger and eases the hand between its
 * normal pose and a scope pose in front of the camera. Lowering the hand records an Interrupt, so
 * that cbGoToThirdPersonView can finish the pending crouch or reload before deactivating the hand.
 */
using UnityEngine;
using System;

public class FpsHandler : MonoBehaviour
{
    /// <summary>
    /// Trigger hashes and state short-name hashes, which LateUpdate compares against shortNameHash.
    /// The "Shoot0" state counts as shooting, like Shoot.
    /// </summary>
    public class AnimationData
    {
        public readonly static int HASH_AIM = Animator.StringToHash("Aim");
        public readonly static int HASH_UP = Animator.StringToHash("Up");
        public readonly static int HASH_DOWN = Animator.StringToHash("Down");
        public readonly static int HASH_SCOPE = Animator.StringToHash("Scope");
        public readonly static int HASH_SHOOT = Animator.StringToHash("Shoot");
        public readonly static int HASH_ROLE = Animator.StringToHash("Role");

        public readonly static int STATE_UP = Animator.StringToHash("Up");
        public readonly static int STATE_AIM = Animator.StringToHash("Aim");
        public readonly static int STATE_DOWN = Animator.StringToHash("Down");
        public readonly static int STATE_SCOPE = Animator.StringToHash("Scope");
        public readonly static int STATE_SHOOT = Animator.StringToHash("Shoot");
        public readonly static int STATE_SHOOT_SCOPE = Animator.StringToHash("Shoot0");

    }

    public delegate void ScopeEventDelegate(bool state_);
    /// <summary>
    /// Raised with true when the scope overlay is shown and false when it is hidden.
    /// </summary>
    public static ScopeEventDelegate OnScopeStateChange;

    /// <summary>
    /// Records why the hand was lowered; cbGoToThirdPersonView reads it and then clears it.
    /// </summary>
    public enum Interrupt
    {
        None,
        Movement,
        Reload,
        Crouch,
    }

    #region member variables
    [SerializeField]
    GameObject _Locator;

    [SerializeField]
    GameObject _LocatorBullte;

    /// <summary>
    /// Pivot for the scope move. It alternates between being the hand's parent while the scope is
    /// entered and its child once the scope is reached.
    /// </summary>
    [SerializeField]
    Transform _ScopeStateParentTrans;

    private static FpsHandler sInstance;
    private Animator mAnim;
    private InGameHudManager mHud;
    private HeroScript mHero;
    private CamHandler mCam;
    private DirectionalNavigationHandler mDirNavHandler;
    private Interrupt currInterrupt = Interrupt.None;

    /// <summary>
    /// Static and public; it is refreshed in LateUpdate, in IsInAimState and in the Shoot branch.
    /// </summary>
    public static int sCurrState = AnimationData.STATE_UP;

    private Transform mHandWithSelectedGunTrans;

    /// <summary>
    /// True while the hand sits at its normal pose; it becomes false once the scope pose is
    /// reached, which lets the Aim branch ease it back.
    /// </summary>
    private bool mIsOriginalPos = true;
    #endregion

    #region properties
    public GameObject Locator
    {
        get
        {
            if (_Locator == null)
            {
                // GetComponentsInChildren includes the gun's own Transform at index 0, so this
                // takes the third Transform found. The result is cached after the first lookup.
                _Locator = ((GameHeroManager.Instance.CurrSelected).GetComponent<HeroIndividualData>()).GetDyniamicTypeOriginalObject(HeroIndividualData.DynamicObjectType.Gun).GetComponentsInChildren<Transform>()[2].gameObject;
            }
            return _Locator;
        }
    }


    public GameObject Locator_Bullet
    {
        get
        {
            if (_LocatorBullte == null)
            {
                // Same lookup as Locator, but takes the fourth Transform.
                _LocatorBullte= ((GameHeroManager.Instance.CurrSelected).GetComponent<HeroIndividualData>()).GetDyniamicTypeOriginalObject(HeroIndividualData.DynamicObjectType.Gun).GetComponentsInChildren<Transform>()[3].gameObject;
            }
            return _LocatorBullte;
        }
    }

    public static FpsHandler Instance
    {
        get { return sInstance; }
    }

    public Animator Anim
    {
        get { return mAnim; }
    }

    public InGameHudManager Hud
    {
        get
        {
            if (mHud == null)
            {
                mHud = GameObject.FindObjectOfType<InGameHudManager>();
            }
            return mHud;
        }
    }

    public HeroScript Hero
    {
        get
        {
            return mHero;
        }
    }

    public DirectionalNavigationHandler DirNavHandler
    {
        get
        {
            if (mDirNavHandler == null)
            {
                mDirNavHandler = FindObjectOfType<DirectionalNavigationHandler>();
            }
            return mDirNavHandler;
        }
    }

    public Transform HandWithSelectedGunTrans
    {
        get { return mHandWithSelectedGunTrans; }
    }

    #endregion

    #region unity callbacks
    void Awake()
    {
        // Instance stays valid while the object is inactive, because Start deactivates it only
        // after Awake has stored it.
        sInstance = this;
    }

	void OnEnable ()
    {
        mIsOriginalPos = true;
        if (mAnim == null)
        {
            mAnim = GetComponent<Animator>();
        }

        if (mHero == null)
        {
            mHero = GameObject.FindObjectOfType<HeroScript>();
        }

        if (mCam == null)
        {
            mCam = GameObject.FindObjectOfType<CamHandler>();
        }

        // On every enable the hand is reparented under the camera's hand transform at zero offset,
        // which undoes any parenting left over from the scope.
        mHandWithSelectedGunTrans = mCam.HandWithGunTrans;

        transform.parent = mHandWithSelectedGunTrans;

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        
        ActiveGunRender(true);
        // Each subscription has a matching removal in OnDisable, so repeated enable and disable
        // cycles don't stack handlers.
        InGameHudManager.OnEvent += new InGameHudManager.HudEventDelegate(cbHudEventReceiver);
        InGameHudManager.OnScopeValueChange += new InGameHudManager.ScopeValueChangeDelegate(cbScopeValueChangeReceiver);
        
        if (Hud != null)
        {
            Hud.ActivateScopeSlider(true);
        }
        
        DirectionalNavigationHandler.OnLocationSelected += cbLocationSelected;

        if(CharDBManager.Instance != null)
        {
            mAnim.SetInteger(AnimationData.HASH_ROLE,CharDBManager.Instance.currentRole);
        }

        // Raises the hand; LateUpdate resets this trigger once the Up state is entered.
        mAnim.SetTrigger(AnimationData.HASH_UP);
    }
    void OnDisable()
    {
        InGameHudManager.OnEvent -= cbHudEventReceiver;
        InGameHudManager.OnScopeValueChange -= cbScopeValueChangeReceiver;
        if (mHud != null)
        {
            mHud.ActivateScopeSlider(false);
        }
        DirectionalNavigationHandler.OnLocationSelected -= cbLocationSelected;
    }

	// Use this for initialization
	void Start () 
    {
        // Start runs after the first OnEnable, so the hand stays hidden until other code activates
        // it.
        gameObject.SetActive(false);

        mAnim.updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	void LateUpdate ()
    {
        // Looks at layer 0 only. Resetting a state's trigger once that state is reached stops a
        // leftover trigger from replaying the transition.
        sCurrState = mAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;

        if (sCurrState == AnimationData.STATE_UP)
        {
            mAnim.ResetTrigger(AnimationData.HASH_UP);
        }
        else if (sCurrState == AnimationData.STATE_AIM)
        {
            mAnim.ResetTrigger(AnimationData.HASH_AIM);

            if (!mIsOriginalPos)
            {
                // The factor unscaledDeltaTime*20 closes about a third of the gap per frame at 60
                // fps. At 20 fps or slower it reaches 1 and Lerp snaps.
                transform.position = Vector3.Lerp(transform.position, mHandWithSelectedGunTrans.position, Time.unscaledDeltaTime * 20);
                transform.rotation = Quaternion.Lerp(transform.rotation, mHandWithSelectedGunTrans.rotation, Time.unscaledDeltaTime * 20);
                // After the scope pose the pivot is a child of this transform, so it follows this
                // blend; within 0.01 units the pose snaps and the hand counts as back.
                if (Vector3.Distance(_ScopeStateParentTrans.position, mHandWithSelectedGunTrans.position) <= 0.01f)
                {
                    transform.position = mHandWithSelectedGunTrans.position;
                    transform.rotation = mHandWithSelectedGunTrans.rotation;
                    mIsOriginalPos = true;
                }
            }
        }
        else if (sCurrState == AnimationData.STATE_DOWN)
        {
            mAnim.ResetTrigger(AnimationData.HASH_DOWN);
        }
        else if (sCurrState == AnimationData.STATE_SCOPE)
        {
            mAnim.ResetTrigger(AnimationData.HASH_SCOPE);
            if(mIsOriginalPos)
            {
                // Eases the pivot toward the point 0.1 units ahead of the camera, closing about a
                // quarter of the gap per frame at 60 fps.
                _ScopeStateParentTrans.position = Vector3.Lerp(_ScopeStateParentTrans.position, mCam.transform.TransformPoint(new Vector3(0, 0, 0.1f)), Time.unscaledDeltaTime * 15);
                _ScopeStateParentTrans.rotation = Quaternion.Lerp(_ScopeStateParentTrans.rotation, mCam.transform.rotation, Time.unscaledDeltaTime * 15);
                if (Vector3.Distance(_ScopeStateParentTrans.position, mCam.transform.TransformPoint(new Vector3(0, 0, 0.1f))) <= 0.01f)
                {
                    // On arrival the overlay shows and the parenting flips, with the hand under
                    // the camera and the pivot under the hand, so the Aim branch can later move
                    // both back together.
                    ShowScope();
                    mIsOriginalPos = false;
                    transform.parent = mCam.transform;
                    _ScopeStateParentTrans.parent = transform;

                }
            }
        }
        else if (sCurrState == AnimationData.STATE_SHOOT || sCurrState == AnimationData.STATE_SHOOT_SCOPE)
        {
            mAnim.ResetTrigger(AnimationData.HASH_SHOOT);
        }
	}

	#endregion


    #region user defined functions
    public void ShowScope()
    {
        Hud.ShowScope();
        if (OnScopeStateChange != null)
            OnScopeStateChange(true);
        ActiveGunRender(false);
        mHero.DirNavHandler.TurnOffArrowGraphic();
    }

    public void HideScope()
    {
        Hud.HideScope();
        if (OnScopeStateChange != null)
            OnScopeStateChange(false);
        ActiveGunRender(true);
        mHero.DirNavHandler.TurnOnArrowGraphic();
    }

    public void ActiveGunRender(bool flag_)
    {
        // Renderers are gathered on every call, so ones added under the hand later are included
        // too.
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        if(flag_)
        {
            foreach (Renderer r in renderers)
            {
                r.enabled = true;
            }
        }
        else
        {
            foreach (Renderer r in renderers)
            {
                r.enabled = false;
            }
        }
    }

    public void RemoveFPSsettings()
    {
        // Scope parenting is undone and the hand snapped to its normal pose only when the HUD
        // reports the scope as on. The Down trigger is set in either case.
        if (Hud != null && Hud.ScopeFlag)
        {
            _ScopeStateParentTrans.parent = transform;
            transform.parent = mCam.transform;
            transform.position = mHandWithSelectedGunTrans.position;
            transform.rotation = mHandWithSelectedGunTrans.rotation;
            HideScope();
        }
        mAnim.SetTrigger(AnimationData.HASH_DOWN);
    }

    public bool IsInAimState()
    {
        sCurrState = mAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;
        // Counts as aim only when no transition is running on layer 0.
        return sCurrState == AnimationData.STATE_AIM && !mAnim.IsInTransition(0);
    }

    public void LockNextFire()
    {
        Debug.Log("Shoot Lock Established");
        // Stays disabled until cbUnLockNextFire re-enables it, which cbCheckForReload also does.
        mCam.CameraStability.enabled = false;
    }

    public void cbUnLockNextFire()
    {
        Debug.Log("Shoot Lock Released");
        mCam.CameraStability.enabled = true;
    }

    #endregion

    #region cb functions

    public void cbHudEventReceiver(InGameHudManager.HudEvent event_)
    {
        switch (event_)
        {
            case InGameHudManager.HudEvent.PauseClick:
                break;

            case InGameHudManager.HudEvent.CrouchToggle:
                currInterrupt = Interrupt.Crouch;
                RemoveFPSsettings();
                break;

            case InGameHudManager.HudEvent.ScopeToggle:
                break;

            case InGameHudManager.HudEvent.WeaponChange:
                break;

            case InGameHudManager.HudEvent.Shoot:
                // The cast to WeaponGun below relies on the Gun type check made here.
                if (!mAnim.IsInTransition(0) && mHero.CurrWeapon.Type == HeroScript.WeaponType.Gun && HeroAnimData.IsInAimState())
                {
                    sCurrState = mAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;
                    // Ignores taps during a shot animation or when the gun needs reloading.
                    if (sCurrState == AnimationData.STATE_SHOOT || sCurrState == AnimationData.STATE_SHOOT_SCOPE || ((HeroScript.WeaponGun)(mHero.CurrWeapon)).IsRequiredReload())
                    {
                        return;
                    }
                    mHero.Shoot();
                    // After a shot that completes the mission, no shoot animation or recoil plays,
                    // and if the hand was scoped the overlay is hidden instead. The sCurrState
                    // used here is the value read before Shoot.
                    if (!mHero.MissionManagerRef.MissionSuccess)
                    {
                        mAnim.SetTrigger(AnimationData.HASH_SHOOT);
                        mCam.PlayRecoil();
                    }
                    else if (sCurrState == AnimationData.STATE_SCOPE || sCurrState == AnimationData.STATE_SHOOT_SCOPE)
                    {
                        HideScope();
                    }
                }
                break;
        }
    }

    public void AllignFPSHand()
    {
        // Snaps the detached pivot to the gun Locator's pose and hangs the hand under it, so the
        // later pivot moves carry the hand along.
        _ScopeStateParentTrans.parent = null;
        _ScopeStateParentTrans.position = this.Locator.transform.position;
        _ScopeStateParentTrans.rotation = this.Locator.transform.rotation;
        transform.parent = _ScopeStateParentTrans;
        _ScopeStateParentTrans.position= mCam.transform.TransformPoint(new Vector3(0, 0, 0.1f));
        _ScopeStateParentTrans.rotation= mCam.transform.rotation;
        // Lowers the pivot by Locator's local y minus Locator_Bullet's: for 0.05 and 0.02 it drops
        // 0.03 along world up.
        _ScopeStateParentTrans.position -= Vector3.up * (this.Locator.transform.localPosition.y - Locator_Bullet.transform.localPosition.y);
    }

    public void cbScopeValueChangeReceiver(float value_)
    {
        if (value_ != 0)
        {
            // With a max FOV of 60, a min of 20, sZoom 1 and a value of 0.5, TargetFOV is 60 -
            // 40*0.5 = 40. A value of 0 gives the max FOV.
            mCam.TargetFOV = mCam.FirstPersonMaxFOV - (mCam.FirstPersonMaxFOV - mCam.FirstPersonMinFOV) * HeroScript.HeroAttributes.sZoom * value_;
        }
        else
        {
            mCam.TargetFOV = mCam.FirstPersonMaxFOV;
        }
        if (value_ == 0)
        {
            // When the slider returns to zero, the hand goes to Aim, the overlay is hidden, and
            // mIsOriginalPos is cleared so LateUpdate eases the hand back.
            if (sCurrState != AnimationData.STATE_AIM)
            {
                mAnim.SetTrigger(AnimationData.HASH_AIM);
                HideScope();
                mIsOriginalPos = false;
            }
        }
        else if (value_ > 0 && sCurrState != AnimationData.STATE_SCOPE && sCurrState != AnimationData.STATE_DOWN)
        {
            // A positive value outside the Scope and Down states hangs the hand under the pivot at
            // the Locator pose, and LateUpdate then moves the pivot to the camera. Negative values
            // change only the FOV.
            mIsOriginalPos = true;
            _ScopeStateParentTrans.parent = null;
            _ScopeStateParentTrans.position = this.Locator.transform.position;
            _ScopeStateParentTrans.rotation = this.Locator.transform.rotation;
            transform.parent = _ScopeStateParentTrans;
            mAnim.SetTrigger(AnimationData.HASH_SCOPE);
        }
    }

    public void cbLocationSelected(Vector3 point_)
    {
        RemoveFPSsettings();
        currInterrupt = Interrupt.Movement;
    }

    public void cbGoToThirdPersonView()
    {
        // Runs the action the hand was lowered for once, then clears it before switching views.
        switch (currInterrupt)
        {
            case Interrupt.None:
                break;
            case Interrupt.Crouch:
                mHero.Crouch();
                break;
            case Interrupt.Movement:
                break;
            case Interrupt.Reload:
                mHero.Anim.SetTrigger(HeroAnimData.TRIGGER_RELOAD);
                mHud.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
                break;
        }
        currInterrupt = Interrupt.None;
        mHero.GoToThirdPersonView();
        mCam.GoToThirdPersonView();
        gameObject.SetActive(false);
    }

    public void cbCheckForReload()
    {

        // At game over no reload happens and the hero is switched to melee instead.
        if (mHero.CurrWeapon.Type == HeroScript.WeaponType.Gun && ((HeroScript.WeaponGun)(mHero.CurrWeapon)).IsRequiredReload()
            && !mHero.MissionManagerRef.GameOver)
        {
            RemoveFPSsettings();
            currInterrupt = Interrupt.Reload;
            cbUnLockNextFire();

        }
				else if(mHero.MissionManagerRef.GameOver)
				{
					mHero.cbUmbrellaMenuEventReceiver(HeroScript.WeaponType.Melee, null);
				}
    }

    public void cbCheckForScopeValue()
    {
        try
        {
            if (Hud != null)
            {
                // Replays the current slider value through the zoom handler; any exception is
                // logged with its stack trace and not rethrown.
                cbScopeValueChangeReceiver(Hud.GetScopeValue());
            }
        }
        catch (Exception e)
        {
            Debug.Log("cbCheckForScopeValue unhandled exception:" + e.StackTrace);
        }
    }

    #endregion
}
