/*
 * Places a camera rig around the hero each frame, choosing a CameraSetting by the hero's animation
 * state and placing the rig by rotating a stored offset about a look-at point on a target
 * transform. PlayerStateChanged is expected on each state change: it resets FOV and flags, copies
 * the current location's pan limits into the settings, and records the start rotation and
 * distance. InitializeCamera then blends from that start while the hero Animator's layer 0 is in a
 * transition. After the transition, Update eases toward the state's rotation or, in aim-like
 * states, turns touch drags into yaw and pitch clamped to a window around the current player
 * location. A stability tween and a recoil tween are scaled by zoom and hero stability, and pause
 * events toggle stability.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CamHandler : MonoBehaviour {

	/// <summary>
	/// Widest first-person FOV; SetFirstPersonView applies it, and it is the divisor for the zoom
	/// factor that scales drag speed, sway and recoil.
	/// </summary>
	[SerializeField]	private float _FirstPersonMaxFOV=40;
	public float FirstPersonMaxFOV
	{
		get{ return _FirstPersonMaxFOV;}
	}

	[SerializeField]	private float _FirstPersonMinFOV=10;
	public float FirstPersonMinFOV
	{
		get{ return _FirstPersonMinFOV;}
	}

	/// <summary>
	/// FOV restored by PlayerStateChanged and set as the target by GoToThirdPersonView.
	/// </summary>
	[SerializeField]	private float _ThirdPersonFov=60;
	public float ThirdPersonFov
	{
		get{ return _ThirdPersonFov;}
	}
	/// <summary>
	/// One setting per camera mode; Update and PlayerStateChanged pick among them by hero state,
	/// and the entry and aim settings also receive per-location values at runtime.
	/// </summary>
	[SerializeField]	 private CameraSetting _SettingForEntry;
	[SerializeField]	 private CameraSetting _SettingForIdle;
	[SerializeField]	 private CameraSetting _SettingForAnticipation;
	[SerializeField]	 private CameraSetting _SettingForLanding;
	[SerializeField]	 private CameraSetting _SettingForMovement;
	[SerializeField]	 private CameraSetting _SettingForAim;

	public CameraSetting SettingForAim {
		get {
			return _SettingForAim;
		}
	}

	[SerializeField]	 private CameraSetting _SettingForFPSAim;
	[SerializeField]	 private CameraSetting _SettingForCelebration;
	[SerializeField]	 private CameraSetting _SettingForMelee;
	/// <summary>
	/// The hero transform, assigned in Start and followed in running, pull-in and aim-like states.
	/// </summary>
	private Transform mTargetTransform;
	/// <summary>
	/// The transform framed in entry, anticipation, landing, celebration and melee states; it is
	/// assigned by PlayerStateChanged or by the entry branches of Update.
	/// </summary>
	private Transform mTempTargetTransform;
	[SerializeField]	private Transform _HandWithGunTrans;
	public Transform HandWithGunTrans {
		get {
			return _HandWithGunTrans;
		}
	}
	[SerializeField]	private Camera _CameraMain;
	private DirectionalNavigationHandler mDirNavHandler;
	/// <summary>
	/// Found with FindObjectOfType on first access and cached; while no handler exists, the search
	/// repeats on each access.
	/// </summary>
	public DirectionalNavigationHandler DirNavHandler {
		get {
			if (mDirNavHandler == null) {
				mDirNavHandler = FindObjectOfType <DirectionalNavigationHandler>();
			}
			return mDirNavHandler;
		} 
	}
	public Camera CameraMain {
		get {
			return _CameraMain;
		}
	}
	/// <summary>
	/// Camera placement values: CamLookAtTargetOffset is in the target's local space, and
	/// CamPosFromTarget is rotated by the camera rotation and added to that look-at point.
	/// </summary>
	[System.Serializable]
	public class CameraSetting {
		/// <summary>
		/// Public field because CalculateInitialAngularJourney writes its z component directly,
		/// which a property returning a Vector3 struct by value cannot allow.
		/// </summary>
		[SerializeField] public Vector3 _CamPosFromTarget;
		public Vector3 CamPosFromTarget {
			get {
				return _CamPosFromTarget;
			} 
			set {
				_CamPosFromTarget = value;
			}
		} 

		[SerializeField] private Vector3 _CamLookAtTargetOffset;
		public Vector3 CamLookAtTargetOffset {
			get {
				return _CamLookAtTargetOffset;
			} 
			set {
				_CamLookAtTargetOffset = value;
			}

		}

		[SerializeField] private Vector3 _CamStartingRot;
		public Vector3 CamStartingRot {
			get {
				return _CamStartingRot;
			} 
			set {
				_CamStartingRot = value;
			}

		}
		/// <summary>
		/// When true, CamStartingRot is used as the initial rotation, otherwise
		/// SpotSpecificInitialRot; both are runtime values copied from the current location, not
		/// serialized.
		/// </summary>
		private bool mUseDefault;
		private Vector3 mSpotSpecificInitialRot;
		[SerializeField]private float _InitAngularTransitionSpeed=1;
		public float InitAngularTransitionSpeed {
			get {
				return _InitAngularTransitionSpeed;
			}
		}
		[SerializeField]private float _InitTransitionSpeed=1;
		public float InitTransitionSpeed {
			get {
				return _InitTransitionSpeed;
			}
		}
		/// <summary>
		/// Pan window widths in degrees (horizontal, vertical) and a vertical centre shift, filled
		/// by CopyCamConfigurationFromCurrentLoation and read by GetModifiedRotaionVector.
		/// </summary>
		private float mV_RotationLimit;
		private float mH_RotationLimit;
		private float mV_RotOffset;
		public bool UseDefault {
			get {
				return mUseDefault;
			}
			set {
				mUseDefault = value;
			}
		}

		public Vector3 SpotSpecificInitialRot {
			get {
				return mSpotSpecificInitialRot;
			}
			set {
				mSpotSpecificInitialRot = value;
			}
		}
		public float V_RotationLimit {
			get {
				return mV_RotationLimit;
			}
			set {
				mV_RotationLimit = value;
			}
		}

		public float H_RotationLimit {
			get {
				return mH_RotationLimit;
			}
			set {
				mH_RotationLimit = value;
			}
		}

		public float V_RotOffset {
			get {
				return mV_RotOffset;
			}
			set {
				mV_RotOffset = value;
			}
		}
	}
	/// <summary>
	/// Previous and current touch positions of the steering finger, used to form a per-frame drag
	/// delta.
	/// </summary>
	private Vector3 mPreCursorValue;
	private Vector3 mCurrCursorValue;
	private Vector3 mTargetAimLocation;
	/// <summary>
	/// FOV that the aim branch lerps toward while scoped or aiming; the ratio to FirstPersonMaxFOV
	/// also scales drag and recoil.
	/// </summary>
	private float mTargetFOV=30;
	public float TargetFOV {
		get {
			return mTargetFOV;
		}
		set {
			mTargetFOV=value;
		}
	}
	private Vector3 mModifiedTargetPos=Vector3.zero;
	private Quaternion mTargetRot;
	private Quaternion mRotTemp;
	private Vector3 mPosTemp;
	/// <summary>
	/// x is the horizontal and y the vertical field of view in degrees, refreshed by
	/// CalculateCameraFocusAngle.
	/// </summary>
	private Vector2 mCameraFocusAngle=Vector2.zero;
	public Vector2 CameraFocusAngle {
		get {
			return mCameraFocusAngle;
		}
	}
	private Vector3 mRotVectTemp=Vector3.zero;
	public Vector2 DragSpeedVector {
		get {
			return mDragSpeedVector;
		} set {
			mDragSpeedVector=value;
		}
	}
	/// <summary>
	/// Per-frame drag in viewport units, reset to zero at the start of each input poll.
	/// </summary>
	private Vector2 mDragSpeedVector=Vector2.zero;
	public bool Aiming {
		get {
			return mAiming;
		}
		set {
			mAiming=value;
		}
	}
	private bool mAiming;
	/// <summary>
	/// Finger that steers the view; -1 means no finger is claimed.
	/// </summary>
	private int mCurrentCrossHairMovmentFingerId=-1;
	public Vector3 PreCursorValue {
		get {
			return mPreCursorValue;
		}
	}

	public Vector3 CurrCursorValue {
		get {
			return mCurrCursorValue;
		}
	}
	[HideInInspector] public float		XDIF;
	[HideInInspector] public float		YDIFF;
	/// <summary>
	/// False after a state change until the Animator transition ends; while false, Update only runs
	/// InitializeCamera's blend.
	/// </summary>
	private bool mCamInitialized;
	public TweenCameraBreadth CameraStability {
		get {
			return mCameraStability;
		}
	}
	public TweenRot CameraRecoil {
		get {
			return mCameraRecoil;
		}
	}
	private HeroScript mHeroRef;
	private CameraSetting mCurrCamSetting;
	public CameraSetting CurrCamSetting {
		set {
			mCurrCamSetting = value;
		}
	}
	private TweenCameraBreadth mCameraStability;
	private TweenRot mCameraRecoil;
	/// <summary>
	/// Euler kick added to the current camera angles to form the recoil start rotation.
	/// </summary>
	private Vector3 mRecoilVector = new Vector3 (-4, 2, 0);
	[SerializeField] private Vector3 _StabilityVariant = new Vector3 (2, 10, 0);
	/// <summary>
	/// Keeps aim-like states (aim, crouch, reload, melee wait) from reloading the location config
	/// when moving between each other.
	/// </summary>
	private bool mIsInAim;
	/// <summary>
	/// Rotation and offset captured at a state change; InitializeCamera blends from these to the
	/// new setting.
	/// </summary>
	private Quaternion	mStartRotation;
	private Vector3		mStartPosition;
	/// <summary>
	/// Drag values smoothed over frames, in degrees of rotation per frame.
	/// </summary>
	private float mDx;
	private float mDy;

	/// <summary>
	/// Fetches the tweens and camera from children; the camera found here replaces any serialized
	/// reference.
	/// </summary>
	private void 	Awake()
	{
		mCameraStability = GetComponentInChildren<TweenCameraBreadth> ();
		_CameraMain = GetComponentInChildren<Camera> ();
		mCameraRecoil = GetComponentInChildren<TweenRot> ();
	}

	private void OnEnable()
	{
		// Subscribes to the static pause event; OnDisable removes it so the static event stops
		// holding this object.
		InGameHudManager.OnGamePause += this.cbPauseEventReceiver;
	}

	private void OnDisable()
	{
		InGameHudManager.OnGamePause -= this.cbPauseEventReceiver;
	}

	/// <summary>
	/// Needs a HeroScript in the scene, since its transform is read right away.
	/// </summary>
	private void 	Start()
	{
		mHeroRef = FindObjectOfType<HeroScript> ();
		mTargetTransform=mHeroRef.transform;
		// Scratch setting that SetCameraPosition writes into, so the serialized settings' offsets
		// are not overwritten each frame.
		mCurrCamSetting=new CameraSetting();
		float xStability=HeroScript.HeroAttributes.sStability;
		// Sway scales by one minus stability, e.g. stability 0.25 leaves 75% of the range; the
		// tween is started then disabled until an unpause in first-person view re-enables it.
		mCameraStability.ToRotation = mCameraStability.ToRotation*(1-xStability);
		mCameraStability.Play ();
		mCameraStability.enabled = false;
		mCameraRecoil.enabled = false;

		// Recoil lasts 0.3 seconds in target practice play or when there is no ChapterDBManager;
		// otherwise the tween keeps its own duration.
		if(ChapterDBManager.Instance != null)
		{
			if(ChapterDBManager.Instance.IsTargetPracticePlay)
			{
				CameraRecoil.Duration = 0.3f;
			}
		}
		else
		{
			CameraRecoil.Duration = 0.3f;
		}
	}
	/// <summary>
	/// Tweens from a kicked-back rotation to the current one; at TargetFOV 20 with max 40 the kick
	/// is (-2, 1, 0) degrees, so zooming in shrinks recoil.
	/// </summary>
	public	void	PlayRecoil()
	{
		mCameraRecoil.ToRotation = _CameraMain.transform.localEulerAngles;
		mCameraRecoil.FromRotation=mCameraRecoil.ToRotation+(mRecoilVector*(mTargetFOV/FirstPersonMaxFOV));
		mCameraRecoil.Play ();
	}


	/// <summary>
	/// States are tested in order and the first match wins.
	/// </summary>
	void 	Update()
	{
		// With a spawn location the entry setting frames PrePlayerLocation, otherwise the aim
		// setting does; with no navigation handler nothing moves.
		if (HeroAnimData.IsInEntryDecisionState ()) {
			if (DirNavHandler != null) {
				mTempTargetTransform = DirNavHandler.PrePlayerLocation.transform;
				if (DirNavHandler.SpwanLocation != null) {
					if (_SettingForEntry.UseDefault) {
						mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForEntry.CamStartingRot);
					} else {
						mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForEntry.SpotSpecificInitialRot);
					}
					SetCameraPosition (_SettingForEntry, mTempTargetTransform, mRotTemp);
				} else {
					if (_SettingForAim.UseDefault) {
						mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForAim.CamStartingRot);
					} else {
						mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForAim.SpotSpecificInitialRot);
					}
					SetCameraPosition (_SettingForAim, mTempTargetTransform, mRotTemp);
				}
			}
		} else if (HeroAnimData.IsInEntryState ()) {
			// Without a navigation handler, entry falls back to framing the hero itself.
			if (DirNavHandler == null) {
				mTempTargetTransform = mTargetTransform;
			} else {
				mTempTargetTransform = DirNavHandler.PrePlayerLocation.transform;
			}
			if (_SettingForEntry.UseDefault) {
				mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForEntry.CamStartingRot);
			} else {
				mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForEntry.SpotSpecificInitialRot); 
			}
			SetCameraPosition (_SettingForEntry, mTempTargetTransform, mRotTemp);
		}  else  if (HeroAnimData.IsInRunningState ()) {
			// During the Animator transition, InitializeCamera blends position and rotation; the
			// return skips following until the transition ends.
			if (!mCamInitialized) {
				InitializeCamera(_SettingForMovement, mTargetTransform);
				return;
			}
			// Slerp with t = unscaledDeltaTime * 0.8 (about 0.013 at 60 fps) eases toward the
			// hero's heading and ignores Time.timeScale.
			mRotTemp = Quaternion.Slerp (transform.rotation, Quaternion.Euler (mTargetTransform.eulerAngles + _SettingForMovement.CamStartingRot), Time.unscaledDeltaTime * 0.8f);
			SetCameraPosition (_SettingForMovement, mTargetTransform, mRotTemp);
		}  else  if (HeroAnimData.IsInObjectPullInState ()) {
			if (!mCamInitialized) {
				InitializeCamera(_SettingForMovement, mTargetTransform);
				return;
			}
			mRotTemp = Quaternion.Slerp (transform.rotation, Quaternion.Euler (mTargetTransform.eulerAngles + _SettingForMovement.CamStartingRot), Time.unscaledDeltaTime * 0.8f);
			SetCameraPosition (_SettingForMovement, mTargetTransform, mRotTemp);
		}   else if(HeroAnimData.IsInAimState() || HeroAnimData.IsInCrouchState()  ||  HeroAnimData.IsInWaitForImmediateMeleeAttackState()) {
			if (!mCamInitialized) {
				InitializeCamera (_SettingForAim, mTargetTransform);
				// Seeds the aim rotation so the first aimed frame starts from where the blend
				// ended.
				mTargetRot = transform.rotation;
				return;
			}
			// With a ChapterDBManager, only target practice play checks the practice GameManager;
			// without one, that manager is always checked. Paused, game over or not-yet-started
			// freezes aiming input.
			if(ChapterDBManager.Instance!=null){
				if(ChapterDBManager.Instance.IsTargetPracticePlay)
				{
					if(TargetPractice.GameManager.Instance.IsGamePaused){
						return;
					}
					if(TargetPractice.GameManager.Instance.IsGameOver){
						return;
					}
					if(!TargetPractice.GameManager.Instance.IslevelStarted){
						return;
					}
				}
			}
			else{
				if(TargetPractice.GameManager.Instance.IsGamePaused){
					return;
				}
				if(TargetPractice.GameManager.Instance.IsGameOver){
					return;
				}
				if(!TargetPractice.GameManager.Instance.IslevelStarted){
					return;
				}
			}
			UpdateInputForCameraPosition ();
			float zoomModifier = 1;
			// In scope or aim, zoomModifier = TargetFOV / max, e.g. 20/40 = 0.5, which halves drag
			// speed and sway; FOV approaches TargetFOV at rate 10 per second.
			if (FpsHandler.sCurrState == FpsHandler.AnimationData.STATE_SCOPE ||   FpsHandler.sCurrState == FpsHandler.AnimationData.STATE_AIM) 
			{
				zoomModifier = mTargetFOV / FirstPersonMaxFOV;
				_CameraMain.fieldOfView = Mathf.Lerp (_CameraMain.fieldOfView, mTargetFOV, Time.unscaledDeltaTime * 10);
				mCameraStability.ToRotation = _StabilityVariant * (1 - HeroScript.HeroAttributes.sStability) * zoomModifier;
			}
			float speedMod = 3;
			speedMod = 1.6f;

			// Smooths toward drag * zoom * 1.6 * 100 at rate 7 per second; a 0.01 viewport drag at
			// zoom 1 targets 1.6 degrees.
			mDx=Mathf.Lerp(mDx,(mDragSpeedVector.x*zoomModifier * speedMod * 100),Time.unscaledDeltaTime * 7);
			mDy=Mathf.Lerp(mDy,(mDragSpeedVector.y*zoomModifier * speedMod * 100),Time.unscaledDeltaTime * 7);

			// Both values are negated here and yaw is negated again inside, so yaw becomes current
			// y plus mDx and pitch current x minus mDy: dragging up tilts the view up.
			mTargetRot = GetModifiedRotaionVector ((-mDx), (-mDy), transform.eulerAngles);
			if (mHeroRef.IsInFirstPersionView) {
				SetCameraPosition (_SettingForFPSAim, mTargetTransform, mTargetRot);
			}
			else{
				SetCameraPosition (_SettingForAim, mTargetTransform, mTargetRot);
			}
		} else if (HeroScript.sCurrState == HeroAnimData.STATE_MOVEMENT_ANTICIPATION)
		{
			// Quaternion.Slerp clamps t to 0..1, and Time.unscaledTime * 2 reaches 1 half a second
			// after startup, so from then on this takes the target rotation directly.
			mRotTemp = Quaternion.Slerp (transform.rotation,Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForAnticipation.CamStartingRot),Time.unscaledTime*2);
			SetCameraPosition (_SettingForAnticipation, mTempTargetTransform, mRotTemp);
		} else if (HeroScript.sCurrState == HeroAnimData.STATE_MOVEMENT_LANDING)
		{
			// Landing snaps straight to the setting's rotation with no easing.
			SetCameraPosition(_SettingForLanding,mTempTargetTransform,Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForLanding.CamStartingRot));
		} else if (HeroAnimData.IsInCelebration ()) {
			mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForCelebration.CamStartingRot);
			SetCameraPosition (_SettingForCelebration, mTempTargetTransform, mRotTemp);
		} else if (HeroAnimData.IsInMeleeSuccessState ()) {
			// The factor drops 0.25 each frame, so yaw drifts, e.g. by -15 degrees after 60
			// frames; PlayerStateChanged resets it to zero.
			mRotTemp = Quaternion.Euler (mTempTargetTransform.eulerAngles + _SettingForMelee.CamStartingRot+Vector3.up*(mMeleeCamRotationFactor-=0.25f));
			SetCameraPosition (_SettingForMelee, mTempTargetTransform, mRotTemp);
		}
	}



	private	float	mMeleeCamRotationFactor;
	/// <summary>
	/// Shifts end and mid relative to start into 0..360 so arcs that wrap work; start 350, end 10:
	/// mid 5 gives 15 &lt; 20, true, while mid 20 gives 30, false. Start counts as inside, end does
	/// not.
	/// </summary>
	private bool IsBetween(float start, float end, float mid)
	{
		end = (end - start) < 0.0F ? end - start + 360.0F : end - start; 
		mid = (mid - start) < 0.0F ? mid - start + 360.0F : mid - start;
		return mid < end;
	}

	/// <summary>
	/// Maps into 0..360; -30 becomes 330 and 725 becomes 5.
	/// </summary>
	public float GetNormalizedAngle(float angle_)
	{
		angle_ = angle_ % 360;
		if (angle_ < 0)
		{
			angle_ = 360 + angle_;
		}
		return angle_;
	}

	/// <summary>
	/// Drag is zeroed first, so a frame without a Moved event produces no rotation. Only a touch
	/// that began away from UI claims steering.
	/// </summary>
	public void UpdateInputForCameraPosition()
	{
		// Current becomes previous before the touches are read, so each delta covers one frame.
		mPreCursorValue = mCurrCursorValue;
		mDragSpeedVector.x = 0;
		mDragSpeedVector.y = 0;
		if (Input.touchCount > 0) {
			int i = -1;
			foreach (Touch t in Input.touches) {
				i++;
				if (t.phase == TouchPhase.Began) {
					if (!IsPointerOverGameObject (t.fingerId)) {
						mCurrentCrossHairMovmentFingerId = t.fingerId;
						mPreCursorValue = t.position;
						mCurrCursorValue = t.position;
					}
				}
				if (t.fingerId == mCurrentCrossHairMovmentFingerId) {
					if (t.phase == TouchPhase.Moved) {
						mCurrCursorValue = t.position;
						mDragSpeedVector = CurrCursorValue - PreCursorValue;
						mPreCursorValue = t.position;
						// Converts the pixel delta into viewport fractions (for a full-screen
						// camera, delta divided by screen size) and scales by frame time: 54 px on
						// a 1080-wide screen at 60 fps gives 0.05 * 20 / 60 ≈ 0.017.
						mDragSpeedVector = _CameraMain.ScreenToViewportPoint (mDragSpeedVector) * Time.unscaledDeltaTime * 20;
					}
					// Releasing the steering finger frees the claim and zeroes all cursor state so
					// the next touch starts fresh.
					if ( t.phase == TouchPhase.Ended|| t.phase == TouchPhase.Canceled) {
						mCurrentCrossHairMovmentFingerId = -1;
						mCurrCursorValue = Vector3.zero;
						mPreCursorValue = Vector3.zero;
						mDragSpeedVector = Vector3.zero;
					}
				}

			}
		}
	}

	/// <summary>
	/// Horizontal FOV comes from the vertical one and aspect; the far clip distance cancels, so x =
	/// 2 * atan(aspect * tan(v / 2)). At v = 60 and 16:9 this gives about 91.5 degrees.
	/// </summary>
	public void CalculateCameraFocusAngle()
	{
		//Calculate vertical focus angle though it is looking 	
		mCameraFocusAngle.y = _CameraMain.fieldOfView;
		float FOVRight = _CameraMain.farClipPlane;
		float height = 2.0f * FOVRight * Mathf.Tan(_CameraMain.fieldOfView * 0.5f * Mathf.Deg2Rad);
		float width = height * _CameraMain.aspect;
		float x = width;
		float y = height;
		x = x / 2;
		y = FOVRight;
		float newfov = Mathf.Atan (x / y) * Mathf.Rad2Deg;
		mCameraFocusAngle.x = 2 * newfov;
	}
	/// <summary>
	/// Adds the drag to the current angles, then clamps yaw and pitch to windows around the current
	/// player location. Needs DirNavHandler and its CurrPlayerLocation, and always uses the aim
	/// setting's limits.
	/// </summary>
	public Quaternion GetModifiedRotaionVector(float XDIF,float YDIFF,Vector3 targetRotation_)
	{
		mRotVectTemp.x = YDIFF + targetRotation_.x;
		mRotVectTemp.y = - XDIF + targetRotation_.y;
		mRotVectTemp.z = 0;
		// Round-tripping through a quaternion returns angles normalized to 0..360, which IsBetween
		// expects.
		mRotTemp.eulerAngles = mRotVectTemp;
		mRotVectTemp = mRotTemp.eulerAngles;
		CalculateCameraFocusAngle ();
		float value = mCameraFocusAngle.x;
		// The window is narrowed by the view's own width so the screen edges stay inside the
		// limit: a 120-degree limit with a 90-degree view leaves ±15 degrees around the location's
		// yaw.
		float add = _SettingForAim.H_RotationLimit - value;
		float newValue = DirNavHandler.CurrPlayerLocation.transform.eulerAngles.y - add / 2;
		float minA = GetNormalizedAngle (newValue);
		float maxA = GetNormalizedAngle (DirNavHandler.CurrPlayerLocation.transform.eulerAngles.y + add/2);
		// Outside the window, the angle snaps to the nearer edge, measured by Quaternion.Angle,
		// which gives the shortest circular distance.
		if (!IsBetween (minA, maxA, mRotVectTemp.y)) {
			var q1 = Quaternion.Euler (0, minA, 0);
			var q2 = Quaternion.Euler (0, maxA, 0);
			var q3 = Quaternion.Euler (0, mRotVectTemp.y, 0);
			var a1 = Quaternion.Angle (q1, q3);
			var a2 = Quaternion.Angle (q2, q3);
			if (a1 > a2) {
				mRotVectTemp.y = maxA;
			} else {
				mRotVectTemp.y = minA;
			}	
		}
		mRotTemp.eulerAngles = mRotVectTemp;
		mRotVectTemp = mRotTemp.eulerAngles;
		//for vertical rotation
		value = mCameraFocusAngle.y;
		// Same as for yaw, using the vertical FOV and shifting the window centre by V_RotOffset.
		add =_SettingForAim.V_RotationLimit - value;
		newValue = DirNavHandler.CurrPlayerLocation.transform.eulerAngles.x - add / 2 + _SettingForAim.V_RotOffset;
		minA = GetNormalizedAngle (newValue);
		maxA = GetNormalizedAngle (DirNavHandler.CurrPlayerLocation.transform.eulerAngles.x + add/2 + _SettingForAim.V_RotOffset);
		if (!IsBetween (minA, maxA, mRotVectTemp.x)) {
			// Pitch values are put into yaw-only quaternions so Quaternion.Angle compares them as
			// plain circular angles.
			var q1 = Quaternion.Euler (0, minA, 0);
			var q2 = Quaternion.Euler (0, maxA, 0);
			var q3 = Quaternion.Euler (0, mRotVectTemp.x, 0);
			var a1 = Quaternion.Angle (q1, q3);
			var a2 = Quaternion.Angle (q2, q3);
			if (a1 > a2) {
				mRotVectTemp.x = maxA;
			}
			else
			{
				mRotVectTemp.x = minA;
			}
		}
		mRotTemp.eulerAngles = mRotVectTemp;
		return mRotTemp;
	}

	/// <summary>
	/// Orbits the camera: the look-at point is the target-local offset in world space, and the
	/// position is rotation * CamPosFromTarget added to it. E.g. (0, 0, -5) with identity rotation
	/// sits 5 units along world -z from that point.
	/// </summary>
	public	void	SetCameraPosition(CamHandler.CameraSetting cameraSetting_,Transform targetTransform_,Quaternion rotation_)
	{
		mCurrCamSetting.CamLookAtTargetOffset=cameraSetting_.CamLookAtTargetOffset;
		mCurrCamSetting.CamPosFromTarget=cameraSetting_.CamPosFromTarget;
		mModifiedTargetPos=targetTransform_.TransformPoint(mCurrCamSetting.CamLookAtTargetOffset);
		mRotTemp = rotation_;
		transform.rotation=mRotTemp;
		mPosTemp = mRotTemp * mCurrCamSetting.CamPosFromTarget + mModifiedTargetPos;
		transform.position =mPosTemp;
	}
	public	void	PlayerStateChanged()
	{
		// Each call restores the third-person FOV and clears the melee drift before handling the
		// new state.
		TargetFOV = ThirdPersonFov;
		CameraMain.fieldOfView = TargetFOV;
		mMeleeCamRotationFactor=0;
		if (HeroAnimData.IsInEntryDecisionState ()) {
			mIsInAim = false;
			mCamInitialized = false;
			// Reads DirNavHandler without a null check, so this state requires a navigation
			// handler.
			if (DirNavHandler.SpwanLocation != null) {
				CopyCamConfigurationFromCurrentLoation (_SettingForEntry);
				mTempTargetTransform = DirNavHandler.CurrPlayerLocation.transform;
			} else {
				CopyCamConfigurationFromCurrentLoation (_SettingForAim);
				mTempTargetTransform = DirNavHandler.CurrPlayerLocation.transform;

			}
		} else if (HeroAnimData.IsInEntryState ()) {
			mIsInAim = false;
			mCamInitialized = false;
			if (DirNavHandler != null) {
				CopyCamConfigurationFromCurrentLoation (_SettingForEntry);
				mTempTargetTransform = DirNavHandler.CurrPlayerLocation.transform;
			} else {
				mTempTargetTransform = mTargetTransform;
			}
			CalculateInitialAngularJourney (_SettingForEntry, mTempTargetTransform);
		} else if (HeroAnimData.IsInAimState()  || HeroAnimData.IsInCrouchState() || HeroAnimData.IsInReloadState() || HeroAnimData.IsInWaitForImmediateMeleeAttackState()) {
			// Every aim-like change drops the steering finger, but config and start capture happen
			// only on first entry into the group.
			mAiming = false;
			mCurrentCrossHairMovmentFingerId = -1;
			if (!mIsInAim) {
				mIsInAim = true;
				mCamInitialized = false;
				CopyCamConfigurationFromCurrentLoation (_SettingForAim);
				// Melee wait snaps to the spot rotation before the start is captured, so the
				// following blend starts already turned.
				if (HeroAnimData.IsInWaitForImmediateMeleeAttackState ()) {
					mRotTemp = Quaternion.Euler (mTargetTransform.eulerAngles + _SettingForAim.SpotSpecificInitialRot);
					SetCameraPosition (_SettingForAim, mTargetTransform, mRotTemp);
				}
				CalculateInitialAngularJourney (_SettingForAim, mTargetTransform);
			}

		} else if(HeroAnimData.IsInRunningState()) {
			mIsInAim = false;
			mCamInitialized = false;
			CalculateInitialAngularJourney(_SettingForMovement, mTargetTransform);
		}
		else if(HeroAnimData.IsInMicroMovementState())
		{
			 mIsInAim = false;
			 mCamInitialized = false;
		
			// Micro movement frames the selected movement's anticipation start point or,
			// otherwise, its landing start point.
			if (HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_ANTICIPATION) {
				mTempTargetTransform=DirNavHandler.CurrPlayerLocation.CurrSelectedMicroMovement.AnticipationStartPoint;
				CalculateInitialAngularJourney(_SettingForAnticipation, mTempTargetTransform);
			}
			else
			{
				mTempTargetTransform=DirNavHandler.CurrPlayerLocation.CurrSelectedMicroMovement.LandingStartPoint;
				CalculateInitialAngularJourney(_SettingForLanding, mTempTargetTransform);
			}

		} else if (HeroAnimData.IsInCelebration ()) {
			mIsInAim = false;
			mCamInitialized = false;
			if (DirNavHandler != null) {
				mTempTargetTransform = DirNavHandler.CurrPlayerLocation.transform;
			} else {
				mTempTargetTransform = mTargetTransform;
			}
			CalculateInitialAngularJourney (_SettingForCelebration, mTempTargetTransform);
		} else if (HeroAnimData.IsInMeleeSuccessState ()) {
			mIsInAim = false;
			mCamInitialized = false;
			mTempTargetTransform = DirNavHandler.CurrPlayerLocation.transform;
			CalculateInitialAngularJourney (_SettingForMelee, mTempTargetTransform);
		}else  if (HeroAnimData.IsInObjectPullInState ()) {
			mIsInAim = false;
			mCamInitialized = false;
			CalculateInitialAngularJourney(_SettingForMovement, mTargetTransform);

		}
	}
	/// <summary>
	/// Mutates the given shared setting with the current location's values: PanConstraint.x becomes
	/// the horizontal limit and y the vertical one.
	/// </summary>
	public void 	CopyCamConfigurationFromCurrentLoation(CamHandler.CameraSetting camSetting_)
	{
			camSetting_.SpotSpecificInitialRot=DirNavHandler.CurrPlayerLocation.CamSetting.InitRot;
		camSetting_.UseDefault=DirNavHandler.CurrPlayerLocation.CamSetting.UseDefault;
		camSetting_.H_RotationLimit=DirNavHandler.CurrPlayerLocation.CamSetting.PanConstraint.x;
		camSetting_.V_RotationLimit=DirNavHandler.CurrPlayerLocation.CamSetting.PanConstraint.y;
		camSetting_.V_RotOffset=DirNavHandler.CurrPlayerLocation.CamSetting.V_RotOffset;
	}
	/// <summary>
	/// Keeps the current rotation and sets the scratch offset's z to minus the current distance to
	/// the new look-at point, e.g. (x, y, -8) at 8 units, so the blend starts from where the camera
	/// stands.
	/// </summary>
	public	void	CalculateInitialAngularJourney(CamHandler.CameraSetting camSetting_,Transform targetTransform_)
	{
		mStartRotation=transform.rotation;
		mCurrCamSetting._CamPosFromTarget.z=Vector3.Distance(targetTransform_.TransformPoint(camSetting_.CamLookAtTargetOffset),transform.position)*-1;
		mStartPosition=mCurrCamSetting.CamPosFromTarget;
	}
	/// <summary>
	/// Acts only during an Animator transition, lerping the offset by its normalized time (0 to 1)
	/// from the captured start toward the setting.
	/// </summary>
	public	void	SetCameraInitialPosition(CamHandler.CameraSetting cameraSetting_,Transform targetTransform_,Quaternion rotation_)
	{
		if (mHeroRef.Anim.IsInTransition (0)) {
			mCurrCamSetting.CamLookAtTargetOffset=cameraSetting_.CamLookAtTargetOffset;
			mCurrCamSetting.CamPosFromTarget=Vector3.Lerp(mStartPosition,cameraSetting_.CamPosFromTarget,mHeroRef.Anim.GetAnimatorTransitionInfo (0).normalizedTime);
			mModifiedTargetPos=targetTransform_.TransformPoint(mCurrCamSetting.CamLookAtTargetOffset);
			mRotTemp = rotation_;
			transform.rotation=mRotTemp;
			mPosTemp = mRotTemp * mCurrCamSetting.CamPosFromTarget + mModifiedTargetPos;
			transform.position = mPosTemp;
		}
	}
	/// <summary>
	/// Rotation blends by the same transition time; if no transition is running, this only sets the
	/// flag and normal following begins on the next frame.
	/// </summary>
	public	void	InitializeCamera(CamHandler.CameraSetting cameraSetting_,Transform targetTransform_)
	{
		if (mHeroRef.Anim.IsInTransition (0)) {
			if (cameraSetting_.UseDefault) {
				SetCameraInitialPosition (cameraSetting_, targetTransform_, 
						Quaternion.Slerp (mStartRotation,Quaternion.Euler (cameraSetting_.CamStartingRot + targetTransform_.eulerAngles),
							mHeroRef.Anim.GetAnimatorTransitionInfo (0).normalizedTime));
			} else {
				SetCameraInitialPosition (cameraSetting_, targetTransform_, 
								Quaternion.Slerp (mStartRotation,Quaternion.Euler (cameraSetting_.SpotSpecificInitialRot+targetTransform_.eulerAngles),
							mHeroRef.Anim.GetAnimatorTransitionInfo (0).normalizedTime));
			}
		} else {
			mCamInitialized = true;
		}
	}

	public void	ResetPanConstraint()
	{
	}

	/// <summary>
	/// Any EventSystem raycast hit counts as over UI. A finger not found in the current touches is
	/// tested at (0, 0), and an EventSystem must exist.
	/// </summary>
	private	bool IsPointerOverGameObject(int fingerId)
	{
		//check touch
		Vector2 touchPosition = Vector2.zero;
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId == fingerId) {
				touchPosition = touch.position;
				break;
			}
		}
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(touchPosition.x, touchPosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		if (results.Count > 0) {
			return true;
		}

		return false;

	}

	/// <summary>
	/// Activates the FPS handler and snaps to the widest first-person FOV; zooming then runs
	/// through TargetFOV in the aim branch.
	/// </summary>
	public	void	SetFirstPersonView()
	{
		FpsHandler.Instance.gameObject.SetActive (true);
		_CameraMain.fieldOfView = FirstPersonMaxFOV;
		TargetFOV=FirstPersonMaxFOV;
	}
	/// <summary>
	/// Sets only the target; the lens changes in the scope or aim branch or on the next
	/// PlayerStateChanged.
	/// </summary>
	public	void	GoToThirdPersonView()
	{
		TargetFOV=ThirdPersonFov;
	}

	/// <summary>
	/// Pausing always disables sway; unpausing restarts it only in first-person view and leaves it
	/// unchanged otherwise.
	/// </summary>
	public void cbPauseEventReceiver(bool pauseFlag_)
	{
		Debug.Log ("cbPauseEventReceiver stablility Applied:"+pauseFlag_);
		if (pauseFlag_)
		{
			mCameraStability.enabled = false;
		}
		else if(mHeroRef.IsInFirstPersionView)
		{
			mCameraStability.enabled = true;
			mCameraStability.Play ();
		}
	}
}
