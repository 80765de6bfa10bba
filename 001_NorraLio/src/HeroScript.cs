/*
 * Drives the player hero in a Unity scene by turning animator state changes, HUD taps,
 * umbrella-menu choices and mission events into movement, weapon switching, shooting, throwing and
 * melee attacks. Awake loads the static weapon stats, Start builds the weapon tables and equips
 * melee, and Update then watches animator layer 0 each frame to reset spent triggers and to steer
 * the NavMeshAgent toward the location chosen through the static navigation event. The weapon
 * objects keep their own counts and announce changes through static delegates. The hero owns the
 * current weapon, the human being attacked and the pose saved before a melee, which later
 * animation callbacks restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class HeroScript : MonoBehaviour
{
	public enum WeaponType
	{
		Melee,
		Throwable,
		Utility,
		Gun
	}
	
	/// <summary>
	/// Static, so every HeroScript shares these values for the life of the app. The initializers
	/// are the defaults used when CharDBManager is absent. Awake overwrites them otherwise, and
	/// Start reads sClip as the gun's clip size, so Awake has to run first.
	/// </summary>
	public static class HeroAttributes
	{
		public static float sPower = 1000;
		public static float sRange = 1000;
		public static float sZoom = 0.8f;
		public static float sStability = 0.1f;
		public static float sClip = 7.0f;
		public static float sMeleePower = 30.0f;
	}
	
	public enum MeleeState
	{
		START,
		END
	}
	
	/// <summary>
	/// These delegates are static, so listeners subscribe once for all heroes. Every call site
	/// checks them for null before invoking.
	/// </summary>
	public delegate void WeaponChangeDelegate(WeaponType type_);
	public delegate void MeleeEventDelegate(MeleeState state_);
	public static WeaponChangeDelegate OnWeaponChangeEvent;
	public static MeleeEventDelegate OnMeleeStateChangeEvent;
	
	[SerializeField]RuntimeAnimatorController _RuntimeAnimator;
	[SerializeField]Avatar _Avatar;
	
	/// <summary>
	/// The base class carries only the weapon kind. Callers switch on Type before casting
	/// CurrWeapon to a subclass, so Type has to match the runtime class.
	/// </summary>
	public class Weapon
	{
		WeaponType mType;
		public WeaponType Type
		{
			get{return mType;}
			set{mType = value;}
		}
	}
	
	/// <summary>
	/// Tracks bullets used rather than bullets left. The counter runs from 0 up to the clip size,
	/// and each change is reported through OnBulletUsed.
	/// </summary>
	public class WeaponGun : Weapon
	{
		public enum GunTypes
		{
			Pistol,
			ShotGun,
			Sniper
		}
		
		public delegate void BulletUsedDelegate(int cnt_);
		public static BulletUsedDelegate OnBulletUsed;
		
		GunTypes mGunType;
		int mClipSize;
		int mBulletUsedCnt;
		
		public WeaponGun(WeaponType type_, GunTypes gunType_, int clipSize_)
		{
			Type = type_;
			mGunType = gunType_;
			mClipSize = clipSize_;
		}
		
		public GunTypes GunType
		{
			get{return mGunType;}
		}
		
		/// <summary>
		/// Write-only. Changing it does not touch the used count, so a clip shrunk below that count
		/// makes IsRequiredReload false until the next ReloadClip.
		/// </summary>
		public int ClipSize
		{
			set{mClipSize  = value;}
		}
		
		/// <summary>
		/// Counts one shot, but only while the clip still has room. With a clip of 7 the seventh
		/// call brings the count to 7. Later calls neither increment it nor raise OnBulletUsed.
		/// </summary>
		public void Update()
		{
			if(mBulletUsedCnt<mClipSize)
			{
				mBulletUsedCnt++;
				if(OnBulletUsed!=null)
					OnBulletUsed(mBulletUsedCnt);
			}
		}
		
		/// <summary>
		/// Resets the count to zero and reports 0, so listeners can show a full clip.
		/// </summary>
		public void ReloadClip()
		{
			mBulletUsedCnt = 0;
			if(OnBulletUsed!=null)
				OnBulletUsed(mBulletUsedCnt);
		}
		
		/// <summary>
		/// Uses exact equality, which Update keeps reachable by never stepping past the clip size.
		/// </summary>
		public bool IsRequiredReload()
		{
			return (mBulletUsedCnt==mClipSize);
		}
	}
	
	public class WeaponMelee : Weapon
	{	
		public WeaponMelee(WeaponType type_)
		{
			Type  = type_;
		}
	}
	
	/// <summary>
	/// Holds a queue of pooled props for one throwable kind plus a count. Add grows both.
	/// AddToRightHand takes one prop from the queue without changing cnt, and Throw lowers cnt. So
	/// cnt counts props not yet thrown, including the one in the hand.
	/// </summary>
	public class WeaponThrowable : Weapon
	{
		public delegate void WeaponThrowableUpdateDelegate(Throwable.ThrowableType type_, int cnt_);
		public static WeaponThrowableUpdateDelegate OnWeaponThrowableUpdateEvent;
		
		Queue mThrowableQueue;
		GameObject mGO;
		Throwable.ThrowableType mThrowableType;
		public int cnt;
		bool mIsAddedToRightHand;
		
		public WeaponThrowable(Throwable.ThrowableType throwableType_)
		{
			mThrowableQueue = new Queue();
			Type = WeaponType.Throwable;
			mThrowableType = throwableType_;
		}
		
		public Queue ThrowableQueue
		{
			get{return mThrowableQueue;}
		}
		
		public GameObject GO
		{
			get{return mGO;}
		}
		
		public int Cnt
		{
			get{return cnt;}
		}
		
		public Throwable.ThrowableType ThrowableType
		{
			get{return mThrowableType;}
		}
		/// <summary>
		/// Gives the prop its ThrowableTravel component before queuing it, because Throw later
		/// reads that component from whichever prop is in the hand. Returns the new count.
		/// </summary>
		public int Add(GameObject go_)
		{
			go_.AddComponent<ThrowableTravel>();
			mThrowableQueue.Enqueue(go_);
			cnt++;
			if(OnWeaponThrowableUpdateEvent!=null)
				OnWeaponThrowableUpdateEvent(mThrowableType, cnt);
			return cnt;
		}
		
		public int Minus()
		{
			cnt--;
			if(OnWeaponThrowableUpdateEvent!=null)
				OnWeaponThrowableUpdateEvent(mThrowableType, cnt);
			return cnt;
		}
		
		/// <summary>
		/// The flag stops a second dequeue while a prop is still in the hand. The queue must be
		/// non-empty here. The prop is parented to the hand location registered for this throwable
		/// kind on the selected hero, and is zeroed in local space.
		/// </summary>
		public void AddToRightHand()
		{
			if(!mIsAddedToRightHand)
			{
				PickablePropsPositionData.ThrowablePropLocation data = GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().PropsParent.GetComponent<PropsPositionData>().PickablePropsPositionDataRef.ThrowablePropDict[mThrowableType];
				mGO = mThrowableQueue.Dequeue() as GameObject;
				GO.SetActive(true);
				GO.transform.parent = data.ParentTransform;
				GO.transform.localPosition = Vector3.zero;
				GO.transform.localRotation = Quaternion.identity;
				mIsAddedToRightHand = true;
			}
		}
		
		/// <summary>
		/// Needs AddToRightHand to have run first, since it launches the prop held in GO. It clears
		/// the flag so the next AddToRightHand can load another prop.
		/// </summary>
		public void Throw(Transform target_, bool missionSuccess_)
		{
			Minus();
			GO.GetComponent<ThrowableTravel>().Throw(target_, mThrowableType, missionSuccess_);
			mIsAddedToRightHand = false;
		}
	}
	
	/// <summary>
	/// Only counts uses of one utility kind. Use is a plain decrement, and the stored GameObject is
	/// exposed but never moved here.
	/// </summary>
	public class WeaponUtility : Weapon
	{
		public delegate void WeaponUtilityUpdateDelegate(UtilityItem.UtilityType type_, int cnt_);
		public static WeaponUtilityUpdateDelegate OnWeaponUtilityUpdateEvent;
		
		GameObject mGO;
		UtilityItem.UtilityType mUtilityType;
		int cnt;
		
		public WeaponUtility(GameObject go_, UtilityItem.UtilityType utilityType_)
		{
			mGO = go_;
			Type = WeaponType.Utility;
			mUtilityType = utilityType_;
		}
		
		public GameObject GO
		{
			get{return mGO;}
		}
		
		public int Cnt
		{
			get{return cnt;}
		}
		
		public UtilityItem.UtilityType UtilityType
		{
			get{return mUtilityType;}
		}
		
		public int Add()
		{
			cnt++;
			if(OnWeaponUtilityUpdateEvent!=null)
				OnWeaponUtilityUpdateEvent(mUtilityType, cnt);
			return cnt;
		}
		
		public int Minus()
		{
			cnt--;
			if(OnWeaponUtilityUpdateEvent!=null)
				OnWeaponUtilityUpdateEvent(mUtilityType, cnt);
			return cnt;
		}

		public void Use()
		{
			Minus();
		}
		
	}
	
	/// <summary>
	/// The values have mixed types. Gun and Melee map to Weapon instances, while Throwable and
	/// Utility map to the two per-kind dictionaries below. cbUmbrellaMenuEventReceiver casts each
	/// entry to match.
	/// </summary>
	System.Collections.Generic.Dictionary<WeaponType, object> mWeaponDict;
	/// <summary>
	/// Start replaces this initial dictionary with a new one before storing it in mWeaponDict.
	/// </summary>
	System.Collections.Generic.Dictionary<Throwable.ThrowableType, WeaponThrowable> mThrowableWeaponDict = new System.Collections.Generic.Dictionary<Throwable.ThrowableType, HeroScript.WeaponThrowable>();
	System.Collections.Generic.Dictionary<UtilityItem.UtilityType, WeaponUtility> mUtilityWeaponDict;
	
	/// <summary>
	/// These hold shortNameHash values of animator layer 0. Update refreshes them every frame and
	/// other code reads them through the static properties.
	/// </summary>
	public static int sCurrState, sPreState;
	
	public static int CurrState
	{
		get{return sCurrState;}
	}
	
	public static int PreState
	{
		get{return sPreState;}
	}
	
	public System.Collections.Generic.Dictionary<WeaponType, object> WeaponDict
	{
		get{return mWeaponDict;}
	}
	
	public System.Collections.Generic.Dictionary<Throwable.ThrowableType, WeaponThrowable> ThrowableWeaponDict
	{
		get{return mThrowableWeaponDict;}
	}
	
	public System.Collections.Generic.Dictionary<UtilityItem.UtilityType, WeaponUtility> UtilityWeaponDict
	{
		get{return mUtilityWeaponDict;}
	}
	
	Weapon mCurrWeapon;
	
	public Weapon CurrWeapon
	{
		get{return mCurrWeapon;}
	}
	
	Animator mAnim;
	public Animator Anim
	{
		get{return mAnim;}
	}
	
	Human mCurrHumanSelectedForAttack;
	public Human CurrHumanSelectedForAttack
	{
		get{return mCurrHumanSelectedForAttack;}
	}
	
	bool mMeleeResult;
	public bool MeleeResult
	{
		get{return mMeleeResult;}
	}
	
	NavMeshAgent mAgent;
	
	DirectionalNavigationHandler mDirNavHandler;
	public DirectionalNavigationHandler DirNavHandler
	{
		// Found lazily on first access. Some members read mDirNavHandler directly, and that field
		// is filled only after this property has been read once.
		get
		{
			if(mDirNavHandler==null)
				mDirNavHandler = FindObjectOfType<DirectionalNavigationHandler>();
			return mDirNavHandler;
		}
	}
	
	MissionManager mMissionManagerRef;
	public MissionManager MissionManagerRef
	{
		get
		{
			if(mMissionManagerRef==null)
				mMissionManagerRef = FindObjectOfType<MissionManager>();
			return mMissionManagerRef;
		}
	}
	
	InGameHudManager mInGameHudManager;
	public InGameHudManager InGameHudManagerInstance
	{
		get
		{
			if(mInGameHudManager==null)
				mInGameHudManager = FindObjectOfType<InGameHudManager>();
			return mInGameHudManager;
		}
	}
	
	float mHealth;
	public float Health
	{
		get{return mHealth;}
		set{mHealth = value;}
	}
	
	float mDamage;
	public float Damage
	{
		get{return mDamage;}
		set{mDamage = value;}
	}

	CamHandler mCamHandler;
	public CamHandler CamHandlerRef
	{
		get{return mCamHandler;}
		set{mCamHandler = value;}
	}
	
	Ray mRay;
	RaycastHit mHit;
	/// <summary>
	/// Used only as the layer filter for the overlap sphere in ChkNextImmediateMeleeAttack.
	/// </summary>
	LayerMask mCrowdLayerMask = (LayerMask)2048;
	
	Collider[] mColliderArray;
	Vector3 mScreenCenter;
	Human mHuman;
	BreakableObject mBreakableObject;
	BulletTravel mBulletTravelRef;
	public BulletTravel BulletTravelRef
	{
		get{return mBulletTravelRef;}
	}
	
	bool mIsInFirstPersionView;
	public bool IsInFirstPersionView
	{
		get{return mIsInFirstPersionView;}
	}

	/// <summary>
	/// These are the agent speeds at PARAM_SPEED 0 and 1. Update blends linearly between them while
	/// running.
	/// </summary>
	float mRunVelocity = 2.1000001f;
	float mWalkVelocity = 0.49297294f;

	/// <summary>
	/// These are the endpoints of the turn that Update plays with Slerp while the animator moves
	/// into an aim state.
	/// </summary>
	Quaternion mTargetRotation;
	Quaternion mStartRotation;
	
	
	/// <summary>
	/// OnDisable removes exactly these five handlers, so the subscriptions stay balanced across
	/// enable and disable.
	/// </summary>
	void OnEnable()
	{
		DirectionalNavigationHandler.OnLocationSelected += cbLocationSelected;
		InGameHudManager.OnEvent += cbHudEvent;
		UmbrellaMenu.OnUmbrellaButtonClickedEvent += cbUmbrellaMenuEventReceiver;
		MissionManager.OnMissionEvent += cbMissionEventReceiver;
		InGameHudManager.OnScopeValueChange += cbOnScopeValueChange;
	}
	
	void OnDisable()
	{
		DirectionalNavigationHandler.OnLocationSelected -= cbLocationSelected;
		InGameHudManager.OnEvent -= cbHudEvent;
		UmbrellaMenu.OnUmbrellaButtonClickedEvent -= cbUmbrellaMenuEventReceiver;
		MissionManager.OnMissionEvent -= cbMissionEventReceiver;
		InGameHudManager.OnScopeValueChange -= cbOnScopeValueChange;
	}
	
	void Awake()
	{
		mAnim = gameObject.GetComponent<Animator>();
		// With CharDBManager present the animator starts frozen. StartMissionInitialState with End
		// sets its speed back to 1.
		if(CharDBManager.Instance!=null)
		{
			mAnim.speed = 0;
		}
		if(CharDBManager.Instance!=null)
		{
			HeroAttributes.sPower = CharDBManager.Instance.GetStatValue(CharDBManager.Stats.GUN_POWER);
			// Target practice gets a clip of 100000, so reloads effectively never come up.
			if(ChapterDBManager.Instance.IsTargetPracticePlay){
				HeroAttributes.sClip = 100000;				
			} else {
				HeroAttributes.sClip = CharDBManager.Instance.GetStatValue(CharDBManager.Stats.GUN_CLIPSIZE);
			}
			HeroAttributes.sRange = CharDBManager.Instance.GetStatValue(CharDBManager.Stats.GUN_RANGE);
			HeroAttributes.sZoom = CharDBManager.Instance.GetStatValue(CharDBManager.Stats.GUN_ZOOM);
			HeroAttributes.sStability = 1;
			HeroAttributes.sMeleePower = 200;
		}
	}
	
	void Start()
	{
		mCamHandler = FindObjectOfType<CamHandler>();
		mBulletTravelRef = FindObjectOfType<BulletTravel>();
		mAgent = GetComponent<NavMeshAgent>();
		mScreenCenter = new Vector3(Screen.width/2f, Screen.height/2f, 0);
		
		// The second argument depends only on whether CharDBManager exists.
		if(CharDBManager.Instance!= null)
		{
			GameHeroManager.Instance.TakeOutFromOriginalParent(this.transform,false);		
		}
		else
		{
			GameHeroManager.Instance.TakeOutFromOriginalParent(this.transform,true);
		}
		
		mAnim.avatar  = GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().GetAvatar();
		mAnim.applyRootMotion = true;
		
		// The tables are built here rather than in Awake, after the static stats have been loaded.
		// The gun's clip size is sClip truncated to an int.
		mWeaponDict = new System.Collections.Generic.Dictionary<HeroScript.WeaponType, object>();
		mThrowableWeaponDict = new Dictionary<Throwable.ThrowableType, WeaponThrowable>();
		mUtilityWeaponDict = new Dictionary<UtilityItem.UtilityType, WeaponUtility>();
		
		mWeaponDict.Add(WeaponType.Gun, new WeaponGun(WeaponType.Gun, WeaponGun.GunTypes.Pistol, (int)HeroAttributes.sClip));
		mWeaponDict.Add(WeaponType.Melee, new WeaponMelee(WeaponType.Melee));
		mWeaponDict.Add(WeaponType.Throwable, mThrowableWeaponDict);
		mWeaponDict.Add(WeaponType.Utility, mUtilityWeaponDict);
		
		GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
		
		// mCurrWeapon has to be set before the call below, because cbUmbrellaMenuEventReceiver
		// reads CurrWeapon.Type first to tear down the previous weapon.
		mCurrWeapon = mWeaponDict [WeaponType.Melee] as Weapon;
		cbUmbrellaMenuEventReceiver(WeaponType.Melee, null);
		sCurrState = mAnim.GetCurrentAnimatorStateInfo(0).shortNameHash;
		sPreState = sCurrState;

		// Passing true includes renderers under inactive children, so every renderer under the
		// hero moves to layer 13.
		Renderer[] rendererArray = gameObject.GetComponentsInChildren<Renderer>(true);
		foreach(Renderer r in rendererArray)
		{
			r.gameObject.layer = 13;
		}
		
		// Toggling the object runs OnDisable and then OnEnable, which removes and re-adds the
		// event handlers.
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}
	
	bool mInScope;
	
	/// <summary>
	/// Resets the per-spawn bullet counter that Shoot checks. The animator is switched to unscaled
	/// time, so it keeps playing when Time.timeScale changes.
	/// </summary>
	public void SpwanPlayer()
	{
		mAnim.updateMode = AnimatorUpdateMode.UnscaledTime;
		mTempNumberOfBulletsUsed =0;

		// The agent is switched off while the transform is placed on the spawn location's ground
		// point, then switched back on, so the agent starts from the new position.
		mAgent.updatePosition = false;
		mAgent.enabled = false;
		transform.position = DirNavHandler.CurrPlayerLocation.GetGroundPos();
		transform.rotation = DirNavHandler.CurrPlayerLocation.transform.rotation;
		mAgent.updatePosition = true;
		mAgent.enabled = true;

		// Without a spawn location the hero goes straight to aim. Otherwise the entry animation is
		// picked by the spawn location's SelectedEntry id.
		if(DirNavHandler.SpwanLocation==null)
		{
			mTargetRotation = DirNavHandler.StartLoation.transform.rotation;
			mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
		}
		else
		{
			mTargetRotation = DirNavHandler.StartLoation.transform.rotation;
			mAnim.SetInteger(HeroAnimData.PARAM_ENTRY_ID, (int)DirNavHandler.SpwanLocation.SelectedEntry);
			mAnim.SetTrigger(HeroAnimData.TRIGGER_ENTRY);
		}
		mCamHandler.PlayerStateChanged();
	}
	
	void Update()
	{
		// While a transition is running, the current hash is taken from the destination state. So
		// the previous and current hashes change as soon as a transition begins, not when it ends.
		if(mAnim.IsInTransition(0))
		{
			sPreState = sCurrState;
			AnimatorStateInfo nextState = mAnim.GetNextAnimatorStateInfo(0);
			sCurrState = nextState.shortNameHash;
			if(sPreState!=sCurrState)
			{
				mCamHandler.PlayerStateChanged();
				// Leaving a reload state refills the clip and unlocks the next shot. The cast
				// assumes the current weapon is the gun at that moment.
				if(HeroAnimData.IsStateReload(sPreState))
				{
					((WeaponGun)mCurrWeapon).ReloadClip();
					FpsHandler.Instance.cbUnLockNextFire();
				}
			}

			AnimatorStateInfo __nextStateInfo = mAnim.GetNextAnimatorStateInfo(0);
			
			// The turn follows the transition's normalized time. At 0.5 through the blend, the
			// hero is halfway between mStartRotation and mTargetRotation.
			if(HeroAnimData.IsStateAim(__nextStateInfo.shortNameHash))
			{
				transform.rotation = Quaternion.Slerp(mStartRotation, mTargetRotation, mAnim.GetAnimatorTransitionInfo(0).normalizedTime);
			}
			
			// This runs on every transitioning frame for which the check holds, so
			// MeleeAnimationOver can run more than once. After the first run the target is already
			// null.
			if(HeroAnimData.IsInWaitForImmediateMeleeAttackState())
			{
				MeleeAnimationOver();
			}
		}
		else
		{
			sPreState = sCurrState;
			AnimatorStateInfo nextStateInfo = mAnim.GetCurrentAnimatorStateInfo(0);
			sCurrState = nextStateInfo.shortNameHash;
			if(sPreState!=sCurrState)
			{
				// Outside transitions, the camera is told about a state change only for melee
				// success, aim and micro-movement states.
				if(HeroAnimData.IsInMeleeSuccessState() || HeroAnimData.IsInAimState() || HeroAnimData.IsInMicroMovementState())
				{
					mCamHandler.PlayerStateChanged();
				}
			}

			// Most branches below reset the trigger that led into their state, so a trigger left
			// set cannot fire that transition again later.
			if(HeroAnimData.IsInEntryDecisionState())
			{
				if(DirNavHandler!=null)
				{
				}
			}
			else if(HeroAnimData.IsInEntryState())
			{
				
			}
			else if(HeroAnimData.IsInIdleState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_ENTRY);
				
			}
			else if(HeroAnimData.IsInRunningState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_MOVEMENT);
				// The hero counts as arrived when within 0.05 units of the agent destination.
				if(Vector3.Distance(transform.position, mAgent.destination) >=0.05f)
				{
					if(DirNavHandler.CurrPlayerLocation.IsMicroMovementActive)
					{
						// The speed parameter ramps toward 1 at 0.8 per second, so it takes about
						// 1.25 s from 0. At a parameter of 0.5 the agent speed is 0.493 + (2.1 -
						// 0.493) * 0.5 ≈ 1.297.
						if(mAnim.GetFloat(HeroAnimData.PARAM_SPEED)<1)
						{
							modifiedVelocity = (mWalkVelocity + (mRunVelocity-mWalkVelocity)*mAnim.GetFloat(HeroAnimData.PARAM_SPEED));
							mAgent.speed = modifiedVelocity;
							mAnim.SetFloat(HeroAnimData.PARAM_SPEED, Mathf.MoveTowards(mAnim.GetFloat(HeroAnimData.PARAM_SPEED),1, Time.deltaTime*0.8f));
							transform.LookAt(mAgent.nextPosition);
						}
						else if(mAnim.GetFloat(HeroAnimData.PARAM_SPEED)<1.1f)
						{  
							AnimatorStateInfo runningInfo = mAnim.GetCurrentAnimatorStateInfo(0);
							if((runningInfo.normalizedTime%1f)<=0.1f)
							{
								mAnim.CrossFade(sCurrState, 0, 0, 0);
								// This splits the remaining distance into whole steps of 1.19
								// units, rounding above .5 and using at least 1. For example, 3.0
								// units gives 2.52, which rounds to 3 steps of 1.0 each, so the
								// agent speed becomes 1.7647.
								float tempDistance = Vector3.Distance(transform.position, mAgent.destination)/1.19f;
								float tempAnimater = Mathf.Max(1, (int)tempDistance+((tempDistance%1f)>0.5f? 1: 0));
								float tempAnimaterSpeed = Vector3.Distance(transform.position, mAgent.destination)/tempAnimater;
								mAnim.SetFloat(HeroAnimData.PARAM_SPEED, 1.10f);
								mAgent.speed = (1.7647059f)*tempAnimaterSpeed;
							}
						}
					}
					else
					{
						modifiedVelocity = (mWalkVelocity + (mRunVelocity-mWalkVelocity)*mAnim.GetFloat(HeroAnimData.PARAM_SPEED));
						mAgent.speed = modifiedVelocity;
						mAnim.SetFloat(HeroAnimData.PARAM_SPEED, Mathf.MoveTowards(mAnim.GetFloat(HeroAnimData.PARAM_SPEED),1, Time.deltaTime*0.8f));
						transform.LookAt(mAgent.nextPosition);
					}
				}
				else
				{
					// On arrival without a micro-movement, the path is cleared and the turn
					// endpoints are stored for the aim Slerp above. Reachable locations are
					// activated, the crouch side is copied to the animator, and the hero aims and
					// gets the HUD back.
					if(!DirNavHandler.CurrPlayerLocation.IsMicroMovementActive)
					{
						mAgent.ResetPath();
						mStartRotation = transform.rotation;
						mTargetRotation = DirNavHandler.CurrPlayerLocation.transform.rotation;
						
						DirNavHandler.CurrPlayerLocation.ActivateReachableLocations();
						DirNavHandler.PlayerReachedAtDestination();
						mAnim.SetBool(HeroAnimData.PARAM_IS_LEFT_CROUCH, DirNavHandler.CurrPlayerLocation.IsLeftCrouch);
						mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);	
						
						mCamHandler.ResetPanConstraint();
						ShowHud();
					}
					else
					{
						// On arrival with a micro-movement, the agent is switched off so the
						// animation can move the hero. cbAnticipationOver and cbLandingOver carry
						// the move on from here.
						mAgent.enabled = false;
						transform.rotation = (mDirNavHandler.CurrPlayerLocation.CurrSelectedMicroMovement.AnticipationStartPoint.rotation);
						
						mAnim.SetTrigger(HeroAnimData.TRIGGER_MICRO_MOVEMENT);
						mAnim.SetInteger(HeroAnimData.PARAM_MICRO_MOVEMENT_TYPE, (int)mDirNavHandler.CurrPlayerLocation.CurrMicroMovementType);
					}
				}
			}
			else if(HeroAnimData.IsInMicroMovementState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_MICRO_MOVEMENT);
			}
			else if(HeroAnimData.IsInCrouchState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_CROUCH);
			}
			else if(HeroAnimData.IsInReloadState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_RELOAD);
			}
			else if(HeroAnimData.IsInAimState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_AIM);
			}
			else if(HeroAnimData.IsInMeleeSuccessState() || HeroAnimData.IsInThrowState() || HeroAnimData.IsInShootState())
			{
				mAnim.ResetTrigger(HeroAnimData.TRIGGER_ATTACK);
			}
			else if(HeroAnimData.IsInWaitForImmediateMeleeAttackState())
			{
				// While waiting for a quick follow-up melee with no target chosen, the check runs
				// every frame. It ends the melee once no living marked human is in reach.
				if(mCurrHumanSelectedForAttack==null)
				{
					ChkNextImmediateMeleeAttack();
				}
			}
			else if(HeroAnimData.IsInCelebration())
			{
				if(HeroAnimData.IsInWaitForUserReaction())
				{
					if(UserTapAreaForCelebrationHandler.Instance!=null)
					{
						// The tap area goes to a local offset chosen by the PARAM_RANDOM value
						// that GoToCelebrationMode set, or just below the left hand when one is
						// present.
						if(GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().LeftHandParent==null)
						{
							if(mAnim.GetInteger(HeroAnimData.PARAM_RANDOM)==1)
							{
								UserTapAreaForCelebrationHandler.Instance.SetPos(transform.TransformPoint(-0.22f, 0.96f, 0),mCamHandler.CameraMain, gameObject);
							}
							else
							{ 
						UserTapAreaForCelebrationHandler.Instance.SetPos(transform.TransformPoint(-0.25f, 0.77f, 0),  mCamHandler.CameraMain, gameObject);
							}
						}
						else
						{
							UserTapAreaForCelebrationHandler.Instance.SetPos(GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().LeftHandParent.transform.TransformPoint(0, -0.05f, 0), mCamHandler.CameraMain, gameObject);
						}
					}
				}				
			}
		}
	}
	
	public void cbGoToStartLocation()
	{
		DirNavHandler.StartLoation.cbSelected();
	}

	public void cbGoToFirstPersonView()
	{
		// Ignored after game over. The selected hero model is hidden while the first-person view
		// is shown.
		if(MissionManagerRef.GameOver)
			return;
		mIsInFirstPersionView = true;
		mCamHandler.SetFirstPersonView();
		GameHeroManager.Instance.CurrSelected.SetActive(false);
	}

	 
	bool mGameStarted;
	public bool GameStarted
	{
		get{return mGameStarted;}
	}
	
	public void cbLocationSelected(Vector3 point_)
	{
		// Normal walking is used when no micro-movement is active or when melee is equipped.
		// Otherwise the agent is held at speed 0 while the pull-in animation puts the weapon away.
		// Gun types 0 and 1 use object id 0, other gun types use 1, and other weapons use 2.
		if(!DirNavHandler.CurrPlayerLocation.IsMicroMovementActive || CurrWeapon.Type == WeaponType.Melee)
		{
	        mAgent.speed = mWalkVelocity;
			mAnim.SetFloat(HeroAnimData.PARAM_SPEED, 0);
			mAgent.SetDestination(point_);
			mAnim.SetTrigger(HeroAnimData.TRIGGER_MOVEMENT);
		}
		else
		{
			mAgent.speed = 0;
			mAnim.SetFloat(HeroAnimData.PARAM_SPEED, 0);
			mAgent.SetDestination(point_);
			mAnim.SetTrigger(HeroAnimData.TRIGGER_OBJECT_PULL_IN);
			if(CurrWeapon.Type == WeaponType.Gun)
			{
				if(mAnim.GetInteger(HeroAnimData.PARAM_GUN_TYPE)==0 || mAnim.GetInteger(HeroAnimData.PARAM_GUN_TYPE)==1)
				{
					mAnim.SetInteger(HeroAnimData.PARAM_OBJECT_ID, 0);
				}
				else
				{
					mAnim.SetInteger(HeroAnimData.PARAM_OBJECT_ID, 1);
				}
			}
			else
			{
				mAnim.SetInteger(HeroAnimData.PARAM_OBJECT_ID, 2);
			}
		}
		HideHud();
	}
	
	/// <summary>
	/// Hides the held prop and tells the animator the hero is unarmed. The real weapon stays in
	/// mCurrWeapon, so cbObjectPullOutOver can restore it.
	/// </summary>
	public void cbObjectPullInOver()
	{
		if(CurrWeapon.Type == WeaponType.Gun)
		{
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
		}
		else if(CurrWeapon.Type == WeaponType.Throwable)
		{
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateThrowableObject(((WeaponThrowable)CurrWeapon).ThrowableType);
		}
		
		mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)WeaponType.Melee);
	}

	/// <summary>
	/// This is the counterpart of cbObjectPullInOver. It shows the prop again and restores the
	/// animator weapon type from CurrWeapon.
	/// </summary>
	public void cbObjectPullOutOver()
	{
		if(CurrWeapon.Type == WeaponType.Gun)
		{
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().ActivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
		}
		else if(CurrWeapon.Type == WeaponType.Throwable)
		{
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().ActivateThrowableObject(((WeaponThrowable)CurrWeapon).ThrowableType);
		}
		mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)CurrWeapon.Type);
	}
	
	public void GoToThirdPersonView()
	{
		mIsInFirstPersionView = false;
		GameHeroManager.Instance.CurrSelected.SetActive(true);
	}
	
	public void GoToCelebrationMode()
	{
		// Turns the hero to face opposite the current location's facing. The integer Random.Range
		// excludes its upper bound, so the random parameter is 0 or 1 here and 0 to 2 in the final
		// mode.
		transform.eulerAngles = DirNavHandler.CurrPlayerLocation.transform.eulerAngles + Vector3.up*180;
		mBulletTravelRef.BulletCam.gameObject.SetActive(false);
		mAnim.SetInteger(HeroAnimData.PARAM_RANDOM, UnityEngine.Random.Range(0, 2));
		mAnim.SetBool(HeroAnimData.PARAM_CELEBRATION,true);
	}
	
	public void GoToCelebrationFinalMode()
	{
			mAnim.SetInteger(HeroAnimData.PARAM_RANDOM, UnityEngine.Random.Range(0, 3));
			mAnim.SetTrigger(HeroAnimData.TRIGGER_USER_REACTED_ON);
	}
	
	public void StartMissionInitialState(UiMissionDetail.MissionDetailState state_)
	{
		// Start hides the hero and freezes the animator. End shows the hero and resumes the
		// animator. End equips the gun when in target practice or when no ChapterDBManager exists.
		switch(state_)
		{
		case UiMissionDetail.MissionDetailState.Start:
			GameHeroManager.Instance.CurrSelected.SetActive(false);
			mAnim.speed = 0;
			break;
		case UiMissionDetail.MissionDetailState.End:
			GameHeroManager.Instance.CurrSelected.SetActive(true);
			mAnim.speed = 1;
				if(DirNavHandler.SpwanLocation!=null)
				{
					SoundManager.Instance.PlayEntryFightSound();					
				}
			if(ChapterDBManager.Instance!=null)
			{
				if(ChapterDBManager.Instance.IsTargetPracticePlay){
					cbUmbrellaMenuEventReceiver(WeaponType.Gun, null);
				}
			}
			else
			{
				cbUmbrellaMenuEventReceiver(WeaponType.Gun, null);
			}
			break;
		}
	}
	
	/// <summary>
	/// Handles both menu picks and internal weapon changes. param_ is ignored for Gun and Melee,
	/// and for Throwable and Utility it must unbox to an int that selects the kind.
	/// </summary>
	public void cbUmbrellaMenuEventReceiver(WeaponType type_, object param_)
	{
		// The first switch tears down the visuals of the weapon being left, before the new weapon
		// is chosen.
		switch(CurrWeapon.Type)
		{
		case WeaponType.Gun:
				if(InGameHudManagerInstance!=null)
				{
					InGameHudManagerInstance.HideCrossHair();
				}
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
			break;
		case WeaponType.Melee:
			
			break;
		case WeaponType.Throwable:
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateThrowableObject(((WeaponThrowable)CurrWeapon).ThrowableType);
			break;
		case WeaponType.Utility:
			
			break;
		}
		
		WeaponType type = (WeaponType)type_;
		switch(type)
		{
		case WeaponType.Gun:
			// When the mission does not allow a gun, picking it ends the game. The method returns
			// before mCurrWeapon changes or OnWeaponChangeEvent fires.
			if(MissionManagerRef.Gun==false)
			{
				MissionManagerRef.GameOver = true;
				MissionManager.OnGameOverEvent();
				MissionManagerRef.MissionOver();
				return;
			}
			else
			{
				MissionManager.OnMissionEvent(MissionManager.MissionEvent.GunSpotted, gameObject);
				if(InGameHudManagerInstance!=null)
				{
					InGameHudManagerInstance.ShowCrosHair();
				}
			}
			mCurrWeapon = (mWeaponDict [type_] as WeaponGun);
			mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)WeaponType.Gun);
			// This maps the role to the animator gun type. Role 1 gives 0, role 2 gives 1 and any
			// other role gives 2. Without CharDBManager the gun type is 0.
			if(CharDBManager.Instance == null)
			{
				mAnim.SetInteger(HeroAnimData.PARAM_GUN_TYPE, 0);
			}
			else if(CharDBManager.Instance.currentRole==1)
			{
				mAnim.SetInteger(HeroAnimData.PARAM_GUN_TYPE, 0);
			}
			else if(CharDBManager.Instance.currentRole==2)
			{
				mAnim.SetInteger(HeroAnimData.PARAM_GUN_TYPE, 1);
			}
			else
			{
				mAnim.SetInteger(HeroAnimData.PARAM_GUN_TYPE, 2);
			}
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().ActivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
			break;
		case WeaponType.Melee:
			mCurrWeapon = (mWeaponDict [type_] as WeaponMelee);
			mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)WeaponType.Melee);
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().DeactivateDynamicObject(HeroIndividualData.DynamicObjectType.Gun);
			break;
		case WeaponType.Throwable:
			// Picks the per-kind WeaponThrowable and loads one prop into the hand. The dictionary
			// lookup needs that kind to have been added to ThrowableWeaponDict.
			mCurrWeapon = (mWeaponDict [type_] as Dictionary<Throwable.ThrowableType, WeaponThrowable>) [(Throwable.ThrowableType)(int)param_];
			mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)WeaponType.Throwable);
			mAnim.SetInteger(HeroAnimData.PARAM_THROWABLE_TYPE, (int)param_);
			GameHeroManager.Instance.CurrSelected.GetComponent<HeroIndividualData>().ActivateThrowableObject(((WeaponThrowable)CurrWeapon).ThrowableType);
			((WeaponThrowable)mCurrWeapon).AddToRightHand();
			break;
		case WeaponType.Utility:
			mCurrWeapon = (mWeaponDict [type_] as Dictionary<UtilityItem.UtilityType, WeaponUtility>) [(UtilityItem.UtilityType)(int)param_];
			mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)WeaponType.Utility);
			mAnim.SetInteger(HeroAnimData.PARAM_THROWABLE_TYPE, (int)param_);
			break;
		}

		// Listeners are told the new type only after mCurrWeapon and the animator parameters are
		// updated.
		if(OnWeaponChangeEvent!=null)
			OnWeaponChangeEvent(CurrWeapon.Type);
		
		// Switching weapons while aiming or crouching fires the interrupt triggers by name.
		// Switching while aiming in first person also returns the view to third person.
		if(HeroAnimData.IsInAimState())
		{
			mAnim.SetTrigger("Interrupt_Aim");
			if(mIsInFirstPersionView)
			{
				FpsHandler.Instance.cbGoToThirdPersonView();
				Debug.Log ("Interrupt_Aim");
			}
		}
		
		if(HeroAnimData.IsInCrouchState())
		{
			mAnim.SetTrigger("Interrupt_Crouch");
		}
	}
	public void cbHudEvent(InGameHudManager.HudEvent event_)
	{
		InGameHudManager.HudEvent __event = (InGameHudManager.HudEvent)event_;
		switch(__event)
		{
		case InGameHudManager.HudEvent.CrouchToggle:
			// For gun and utility weapons the crouch button only stands the hero up from a crouch.
			// For melee and throwables it toggles the crouch.
			if(CurrWeapon.Type != WeaponType.Melee && CurrWeapon.Type != WeaponType.Throwable)
			{
				Aim();
			}
			else
			{
				CrouchToggle();
			}
			break;
		case InGameHudManager.HudEvent.ScopeToggle:
			break;
		case InGameHudManager.HudEvent.WeaponChange:
			break;
		case InGameHudManager.HudEvent.PauseClick:
			break;
		case InGameHudManager.HudEvent.Reload:
			((WeaponGun)(WeaponDict[WeaponType.Gun] as Weapon)).ReloadClip();
			break;
		}
	}
	
	public void cbMissionEventReceiver(MissionManager.MissionEvent event_, GameObject go_)
	{
		MissionManager.MissionEvent __event = (MissionManager.MissionEvent)event_;
		switch(__event)
		{
		case MissionManager.MissionEvent.MissionSuccess:
			break;
		case MissionManager.MissionEvent.MissionFail:
			break;	
		}
	}
	
	public void Aim()
	{
		// Does nothing unless the hero is crouching.
		if(HeroAnimData.IsInCrouchState())
			mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
	}
	
	public void Crouch()
	{
		mAnim.SetBool(HeroAnimData.PARAM_IS_LEFT_CROUCH, DirNavHandler.CurrPlayerLocation.IsLeftCrouch);
		mAnim.SetTrigger(HeroAnimData.TRIGGER_CROUCH);
	}
	
	public void CrouchToggle()
	{
		if(HeroAnimData.IsInCrouchState())
			mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
		else
		{	
			mAnim.SetBool(HeroAnimData.PARAM_IS_LEFT_CROUCH, DirNavHandler.CurrPlayerLocation.IsLeftCrouch);
			mAnim.SetTrigger(HeroAnimData.TRIGGER_CROUCH);
		}
	}
	
	void PlayShootSound()
	{
		// Without CharDBManager, or for a role outside these three, no shot sound plays.
		if(CharDBManager.Instance!=null)
		{
			switch((CharDBManager.Roles)CharDBManager.Instance.currentRole)
			{
			case CharDBManager.Roles.COP:
				SoundManager.Instance.PlaySFXSound(SoundManager.SFX.SHOOT_PISTOL,false,1f);
				break;
			case CharDBManager.Roles.ROUGE:
				SoundManager.Instance.PlaySFXSound(SoundManager.SFX.SHOOT_SUBMISSION,false,1f);
				break;
			case CharDBManager.Roles.AGENT:
				SoundManager.Instance.PlaySFXSound(SoundManager.SFX.SHOOT_SNIPER,false,1f);
				break;
			}	
		}
	}
	
	public void Shoot()
	{
		// The counter is per spawn. With NumberOfBullets at 3 the fourth shot ends the game. A
		// value of -1 turns the limit off.
		mTempNumberOfBulletsUsed++;
		if(MissionManagerRef != null && mTempNumberOfBulletsUsed>MissionManagerRef.NumberOfBullets && MissionManagerRef.NumberOfBullets>-1)
		{
			MissionManagerRef.GameOver = true;
			MissionManager.OnGameOverEvent();
			MissionManagerRef.MaxBulletCount = true;
			MissionManagerRef.MissionOver();
			return;
		}
		
		// The gun particle event fires only when the scope is not in use.
		if(!mInScope)
			Locator.OnParticleEffectsEvent(Location.DaldetraGun, this.gameObject);
		
		MissionManager.OnMissionEvent(MissionManager.MissionEvent.BulletFired, gameObject);
		// The centre is recomputed on every shot so a changed screen size is picked up.
		mScreenCenter.x = Screen.width/2f;
		mScreenCenter.y = Screen.height/2f;
		mRay = mCamHandler.CameraMain.ScreenPointToRay(mScreenCenter);
		bool precisionHit = false;
		
		if(InGameHudManagerInstance!=null && InGameHudManagerInstance.PrecisonFlag)
		{
			// The loop does not stop at the first hit, so a single shot hits every active mark
			// that can die. Any such hit skips the raycast below.
			foreach(PrecisionMarkHandler handler in InGameHudManagerInstance.PrecisionMarkList)
			{							
			    if(handler.IsActive && handler.CanDie())
				{
					precisionHit = true;
					handler.TargetTransform.gameObject.GetComponent<Human>().ReceivedGunFier(true, true, HeroAttributes.sPower, transform);
					// If that hit completed the mission, the HUD is hidden and the bullet camera
					// is set up to follow the bullet from the first-person locator to the target's
					// chest height.
					if(MissionManagerRef.MissionSuccess){
						HideHud();
						FpsHandler.Instance.AllignFPSHand();
						BulletTravelRef.BulletCam.transform.position = mCamHandler.CameraMain.transform.position;
						BulletTravelRef.SetTargetPoint(FpsHandler.Instance.Locator_Bullet.transform.position, handler.TargetTransform.TransformPoint(0, 0.9f, 0), handler.TargetTransform.gameObject.GetComponent<Human>(), FpsHandler.Instance.Locator.transform.rotation);
					}
					handler.HideMark();
				}
			}
		}
		
		if(!precisionHit)
		{
			if(Physics.Raycast(mRay, out mHit, 1000.0f))
			{
				// With target practice, or with no ChapterDBManager, only cutout hits are handled.
				// Those paths return early and skip the end-of-shot sound and the clip count.
				if(ChapterDBManager.Instance!=null)
				{
					if(ChapterDBManager.Instance.IsTargetPracticePlay)
					{
						PlayShootSound();
						TargetPractice.TargetCutout hitCutout = mHit.collider.gameObject.GetComponentInParent<TargetPractice.TargetCutout>();
						if(hitCutout!=null)
							hitCutout.PlayParticle(mHit.point);

						if(mHit.collider.gameObject.tag == "Crowd"){ 
						   if(mHit.collider.gameObject.name == TargetPractice.GameManager.BODY_COLLIDER_NAME){
						
								mHit.collider.gameObject.GetComponentInParent<TargetPractice.TargetCutout>().OnKill(false);
							
						}else if(mHit.collider.gameObject.name == TargetPractice.GameManager.HEAD_COLLIDER_NAME){
								mHit.collider.gameObject.GetComponentInParent<TargetPractice.TargetCutout>().OnKill(true);					
						}
						}	
						
						
						return;
					}					
				}else
				{
					if(mHit.collider.gameObject.tag == "Crowd"){ 
						
						PlayShootSound();			
						if(mHit.collider.gameObject.name == TargetPractice.GameManager.BODY_COLLIDER_NAME){
							mHit.collider.gameObject.GetComponentInParent<TargetPractice.TargetCutout>().OnKill(false);
			
						}else if(mHit.collider.gameObject.name == TargetPractice.GameManager.HEAD_COLLIDER_NAME){
							mHit.collider.gameObject.GetComponentInParent<TargetPractice.TargetCutout>().OnKill(true);					
						}
					}
					return;
				}
				
				// A human is found through the collider's parents, and a hit counts as a headshot
				// when the collider's name is "Head_J". Breakable objects must sit on the hit
				// collider itself.
				mHuman = mHit.collider.GetComponentInParent<Human>();
				mBreakableObject = mHit.collider.GetComponent<BreakableObject>();
				if(mHuman!=null)
				{
					if(CurrWeapon.Type == WeaponType.Gun)
					{
						mHuman.ReceivedGunFier(true, mHit.collider.gameObject.name.Equals("Head_J") , HeroAttributes.sPower, transform);
						if(MissionManagerRef.MissionSuccess){
							HideHud();
							FpsHandler.Instance.AllignFPSHand();
							BulletTravelRef.BulletCam.transform.position = mCamHandler.CameraMain.transform.position;
							BulletTravelRef.SetTargetPoint(FpsHandler.Instance.Locator_Bullet.transform.position, mHit.point, mHuman, FpsHandler.Instance.Locator.transform.rotation);
						}
					}
				}
				
				if(mBreakableObject!=null)
				{
					mBreakableObject.ReceivedGunFier();
				}
			}
		}

		// After game over, the navigation handler object is switched off instead of playing the
		// shot sound.
		if(!MissionManagerRef.GameOver)
		{
			PlayShootSound();
		}
		else
		{
			mDirNavHandler.gameObject.SetActive(false);
		}
		// Only the gun's used-bullet count moves here. The animator reload and ReloadClip refill
		// it.
		if(CurrWeapon.Type == WeaponType.Gun)
		{
			((WeaponGun)CurrWeapon).Update();

		}
	}
	
	public void BulletFier()
	{
	}
	
	public void StandAndAim()
	{
		mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
	}
	
	
	public void ShowHud()
	{
		// mGameStarted is set the first time the HUD is shown and never cleared here.
		mGameStarted = true;
		if(InGameHudManagerInstance!=null)
			InGameHudManagerInstance.ShowHudScreen();
	}
	
	public void HideHud()
	{
		if(InGameHudManagerInstance!=null)
			InGameHudManagerInstance.HideHudScreen();
	}
	
	int mTempNumberOfBulletsUsed;
	
	// Throwable
	
	public void RegisterHumanForThrowableAttack(Human human_)
	{
		// Faces the target and starts the throw animation. It also adds one to the saved lifetime
		// throw count and passes the total to the achievement handler.
		transform.LookAt(human_.transform.position);
		
		mCurrHumanSelectedForAttack = human_;
		mAnim.SetTrigger(HeroAnimData.TRIGGER_ATTACK);
		
		int tempCount = SavedData.GetData(SavedData.INT_PREF.PREF_THROW_OBJECT);
		tempCount++;
		SavedData.StoreData(SavedData.INT_PREF.PREF_THROW_OBJECT, tempCount);
		AchievementHandler.Instance.ThrowableListCount(tempCount);
	}
	
	public void cbThrowEventReceiver()
	{
		// Runs from the throw animation event. It launches the held prop at the registered human,
		// then loads the next prop or, when none are left or the mission succeeded, switches back
		// to melee.
		if(mCurrWeapon.Type == WeaponType.Throwable)
		{
			((WeaponThrowable)mCurrWeapon).Throw(mCurrHumanSelectedForAttack.transform, MissionManagerRef.MissionSuccess);
			if(mCurrWeapon.Type == WeaponType.Throwable)
			{
				if(((WeaponThrowable)mCurrWeapon).cnt == 0 || MissionManagerRef.MissionSuccess)
				{
					// Raised through the static menu event, so this script's own receiver handles
					// the switch, and the throwable kind passed is ignored for Melee.
					UmbrellaMenu.OnUmbrellaButtonClickedEvent(WeaponType.Melee, Throwable.ThrowableType.Bottle);
				}
				else
					((WeaponThrowable)mCurrWeapon).AddToRightHand();			
			}
		}
		mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
	}
	
	// Melee
	
	public void RegisterHumanForMelee(Human human_)
	{
		// A melee starts only with melee equipped, in an aim or follow-up wait state, and not
		// during a transition. Any other case returns before anything changes.
		if((CurrWeapon.Type == WeaponType.Melee && HeroAnimData.IsInAimState()) ||
			(CurrWeapon.Type == WeaponType.Melee &&  HeroAnimData.IsInWaitForImmediateMeleeAttackState()))
		{
			if(mAnim.IsInTransition(0))
			{
				return;
			}
		}
		else
			return;
		
				
		if(OnMeleeStateChangeEvent!=null)
			OnMeleeStateChangeEvent(MeleeState.START);
		
		mCurrHumanSelectedForAttack = human_;

		// The hero wins when its melee power is at least the human's and the human is not female.
		// The female flag is also passed to the animator so it can choose the failure animation.
		if((HeroAttributes.sMeleePower >= human_.MeleePower) && (human_.Gender != CostumeConfig.Genders.Female))
		{
			mMeleeResult = true;
		}
		else
		{
			mMeleeResult = false;
		}
		mAnim.SetBool(HeroAnimData.PARAM_MELEE_RESULT_FLAG, mMeleeResult);
		
		// Without CharDBManager the weight set at index 4 is used. Otherwise the item upgrade
		// level selects the set, so the list needs an entry for every level.
		int tempCountofMelee = 4;
		if(CharDBManager.Instance!=null)
		{
			tempCountofMelee = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, 2);
		}
		
		// WeightedRandom returns a 0-based index, and the +1 makes the animator parameter start at
		// 1.
		int tempInt = WeightedRandom(_MeleeRandomWeightUpgradeList.ToArray()[tempCountofMelee].MelleRandomWeight)+1;
		mAnim.SetInteger(HeroAnimData.PARAM_MELEE_RANDOM, tempInt);
		mAnim.SetBool(HeroAnimData.PARAM_MELEE_IS_FAIL_BY_FEMALE, human_.Gender == CostumeConfig.Genders.Female);
		
		cbSetupForMeleeAttack();
		
		// Moves the hero onto the human's x and z while keeping its own height, then moves the
		// human to that spot. The hero is turned to face the human and stepped 0.57 units back,
		// which puts it in front of the human. The human keeps only its yaw.
		transform.position = (Vector3.forward*human_.transform.position.z)+(Vector3.right*human_.transform.position.x)+(Vector3.up*transform.position.y);
		
		human_.transform.position = transform.position;
		
		transform.rotation = Quaternion.Euler(0, human_.transform.eulerAngles.y +180, 0);
		transform.position = (transform.rotation) * (Vector3.back*0.57f) + transform.position;
		human_.transform.rotation = Quaternion.Euler(0, human_.transform.eulerAngles.y, 0);
	}
	
	/// <summary>
	/// Each entry holds one upgrade level's weights for the melee animation variants.
	/// </summary>
	[Serializable]
	public class MeleeRandomUpgradeWeight
	{
		[SerializeField]List<float> _MelleRandomWeight;
		public List<float> MelleRandomWeight
		{
			get{return _MelleRandomWeight;}
		}
		
	}
	
	[SerializeField]List<MeleeRandomUpgradeWeight> _MeleeRandomWeightUpgradeList;
	
	public void cbAnticipationOver()
	{
		// The hero is snapped to the landing start point, and then walks on with melee or pulls
		// the weapon back out with any other weapon.
		transform.position = mDirNavHandler.CurrPlayerLocation.CurrSelectedMicroMovement.LandingStartPoint.position;
		transform.rotation = (mDirNavHandler.CurrPlayerLocation.CurrSelectedMicroMovement.LandingStartPoint.rotation);
		
		if(CurrWeapon.Type==WeaponType.Melee)
			mAnim.SetTrigger(HeroAnimData.TRIGGER_MOVEMENT);
		else
			mAnim.SetTrigger(HeroAnimData.TRIGGER_OBJECT_PULL_OUT);
	}
	
	public void cbLandingOver()
	{
		// The agent comes back on with speed 0, so it stays put until the next location is
		// selected.
		mAgent.enabled = true;
		mDirNavHandler.CurrPlayerLocation.cbMicroMovementOver();
		mAgent.speed = 0; 
		if(CurrWeapon.Type==WeaponType.Melee)
			mAnim.SetInteger(HeroAnimData.PARAM_WEAPON_TYPE, (int)CurrWeapon.Type);
	}
	
	public void cbSetupForMeleeAttack()
	{
		mAnim.SetTrigger(HeroAnimData.TRIGGER_ATTACK);
		// The human gets the same variant number as the hero's animator, so both play matching
		// halves of the move.
		mCurrHumanSelectedForAttack.SetUpForMelee(mAnim.GetInteger(HeroAnimData.PARAM_MELEE_RANDOM));
		
		// The pose is saved before the hero is turned, so MeleeAnimationOver can restore it when
		// the mission has not succeeded.
		mPreRot = transform.eulerAngles;
		mPrePos = transform.position;
		transform.eulerAngles = mCurrHumanSelectedForAttack.transform.eulerAngles + Vector3.up*180;
		HideHud();
	}
	
	Vector3 mPrePos, mPreRot;
	
	public void MeleeOver()
	{
		mAnim.SetBool(HeroAnimData.PARAM_MELEE_RESULT_FLAG, false);
		mAnim.ResetTrigger(HeroAnimData.TRIGGER_ATTACK);
		// After a winning blow that completes the mission, the animator is left alone. Otherwise
		// the hero goes back to aim and the HUD returns.
		if(MeleeResult && MissionManagerRef.MissionSuccess)
		{
		}
		else
		{
			mAnim.SetTrigger(HeroAnimData.TRIGGER_AIM);
			ShowHud();
		}
	}
	
	public void MeleeAnimationOver()
	{
		// Restores the saved pose only when the mission is not yet won. It then tells the target
		// that the attack reached it, once, and clears the target.
		if(OnMeleeStateChangeEvent!=null)
			OnMeleeStateChangeEvent(MeleeState.END);
		mAnim.SetBool(HeroAnimData.PARAM_MELEE_RESULT_FLAG, false);
		mCamHandler.gameObject.SetActive(true);
		if(!MissionManagerRef.MissionSuccess)
		{
			transform.eulerAngles =  mPreRot;
			transform.position = mPrePos;
		}
	
		if(mCurrHumanSelectedForAttack!=null)
		{
			mCurrHumanSelectedForAttack.MeleeAttackReached();
			mCurrHumanSelectedForAttack =null;
		}
	}
	
	public void ChkNextImmediateMeleeAttack()
	{
		// Looks for crowd colliders within 0.78 units of a point 0.5 units above the hero. Any
		// living human whose melee icon is showing keeps the wait going. Otherwise the melee ends.
		mColliderArray = Physics.OverlapSphere(transform.TransformPoint(0, 0.5f, 0), 0.78f, mCrowdLayerMask);
		foreach(Collider collider in mColliderArray)
		{
			Human tempHuman = collider.gameObject.GetComponentInParent<Human>();
			
			if(!tempHuman.IsDead && tempHuman.MeleeIcon.activeInHierarchy)
			{
				return;
			}
		}
		MeleeOver();
		return;
	}
	
	public void cbCheckForMeleeMissionSuccess()
	{
		
	}
	
	public void ReceivedGunFier(bool isHeadShot_, float damage_)
	{
		
	}
	
	public void ReceivedObjectAttack()
	{
		
	}
	
	public void ReceivedKnifeAttack(float damage_)
	{
		
	}
	
	int WeightedRandom(List<float> weights)
	{
		// Picks an index with chance proportional to its weight. For weights [1, 2, 1] the total
		// is 4 and a roll of 2.5 passes index 0 (limit 1), then falls under the running limit 3,
		// so it returns 1.
		float totalWeight = 0;
		foreach (float weight in weights) 
		{
			totalWeight += weight;
		}
		
		float currWeight = weights[0];
    	var randomNumber = UnityEngine.Random.Range(0f, totalWeight);
	 
		for(int i=0; i<weights.Count; i++)
		{
			if (randomNumber < currWeight)
				return i;

			// The float Random.Range can return the total itself, which is under no limit. This
			// check then returns the last index instead.
			if(i==weights.Count-1)
				return weights.Count-1;
			
			currWeight += weights[i+1];
		}
		
		return -1;
 	}
	
	void cbOnScopeValueChange(float value_)
	{
		// Any positive scope value counts as scoped. Shoot reads the flag to skip the gun particle
		// effect.
		if(value_ <=0)
		{
			mInScope = false;
		}
		else
		{
			mInScope =true;
		}
	}
	
	/// <summary>
	/// This holds the speed computed by the running branches in Update before it is given to the
	/// agent.
	/// </summary>
	float modifiedVelocity;
}
