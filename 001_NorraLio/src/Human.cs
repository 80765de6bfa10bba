/*
 * Shared base for the game's human characters, holding stats, config links and the melee and
 * throwable target icons. Unity calls OnEnable before Start, so OnEnable first finds the throwable
 * icon and subscribes to hero, mission, UI, scope and pause events. Start then reads config,
 * attribute and bone data from the hierarchy and hides the icons. Showing an icon takes two steps:
 * Show methods only set a flag, and Update turns the icon on or off by distance to the hero. Hide
 * methods clear the flag and switch the icon off at once. Subclasses supply the attack, mission
 * and AI pause handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class Human : MonoBehaviour {

	[SerializeField]
	private bool _GoToNextState;
	[HideInInspector]
	public bool GoToNextState {
		get{ return _GoToNextState; }
		set{ _GoToNextState = value; }
	}
	private bool mShowMeleeIconFlag;
	public bool ShowMeleeIconFlag{ get{ return mShowMeleeIconFlag; } set{ mShowMeleeIconFlag = value; } }

	private bool mShowThrowableIconFlag;
	public bool ShowThrowableIconFlag{ get { return mShowThrowableIconFlag; } set { mShowThrowableIconFlag = value; } }

	/// <summary>
	/// Hero and MissionManagerRef look up their object on first read and cache it; if none is
	/// found, the search runs again on the next read.
	/// </summary>
	private HeroScript mHero;
	public HeroScript Hero{
		get{
			if (mHero == null){
				mHero = FindObjectOfType<HeroScript>();
			}
			return mHero;
		}
	}

	/// <summary>
	/// Set in Start from this object's NavMeshAgent; SetUpForMelee disables it.
	/// </summary>
	private NavMeshAgent mAgent;
	public NavMeshAgent Agent { get { return mAgent; } }

	private float mHealth;
	public float Health{
		get{ return mHealth; }
		set{ mHealth = value; }
	}

	private float mDamage;
	public float Damage{
		get { return mDamage; }
		set{ mDamage = value; }
	}

	private float mMeleePower;
	public float MeleePower{
		get { return mMeleePower; }
		set{ mMeleePower = value; }
	}

	private CostumeConfig.Genders mGender;
	public CostumeConfig.Genders Gender{
		get{ return mGender; }
		set{ mGender = value; }
	}

	private State mFirstState;
	public State FirstState{ get { return mFirstState; } }

	private Animator mCrowdAnimator;
	public Animator CrowdAnimator{
		get{ return mCrowdAnimator; }
		set{ mCrowdAnimator = value; }
	}


	private int mRandomLimpAnimation;
	public int RandomLimpAnimation{
		get{ return mRandomLimpAnimation; }
		set{ mRandomLimpAnimation = value; }
	}

	/// <summary>
	/// Melee icon range limits, exclusive at both ends: at a distance of 0.5 the icon shows, at
	/// 0.17 or 0.8 it does not.
	/// </summary>
	private float mMinRange = 0.17f;
	private float mMaxRange = 0.78f;
	/// <summary>
	/// The throwable icon shows when the hero is closer than this, with no lower limit.
	/// </summary>
	private float mThrowableRange = 10f;

	private Dictionary<Bones.BoneType, GameObject> mBonesDictionary = new Dictionary<Bones.BoneType, GameObject>();
	public Dictionary<Bones.BoneType, GameObject> BonesDictionary{ get { return mBonesDictionary; } set { mBonesDictionary = value; } }

	private MissionManager mMissionManagerRef;
	public MissionManager MissionManagerRef{
		get
		{
			if (mMissionManagerRef == null){
				mMissionManagerRef = FindObjectOfType<MissionManager>();
			}
			return mMissionManagerRef;
		}
		set{ mMissionManagerRef = value; }
	}

	private bool mStartOnNavigation;
	public bool StartOnNavigation { get { return mStartOnNavigation; } }

	private bool mInjured;
	public bool Injured{
		get { return mInjured; }
		set { mInjured = value; }
	}

	private SpeechBubble mSpeechBubble;
	public SpeechBubble SpeechBubble{
		get { return mSpeechBubble; }
		set{ mSpeechBubble = value; }
	}

	private CamHandler mCam;
	private AIConfig mAIConfig;
	private CostumeConfig mConstumeConfig;
	private AttributeConfig mAttributeConfig;

	public AIConfig AIConfig{
		get{ return mAIConfig; }
		set{ mAIConfig = value; }
	}

	public CostumeConfig ConstumeConfigType{
		get{ return mConstumeConfig; }
		set{ mConstumeConfig = value; }
	}
		
	private GameObject mMeleeIcon;
	public GameObject MeleeIcon{
		get { return mMeleeIcon; }
		set{ mMeleeIcon = value; }
	}
	private GameObject mThrowableIcon;

	private Vector3 previousPos;
	public Vector3 PreviousPos{
		get{ return previousPos; }
		set{ previousPos = value; }
	}

	private Vector3 previousRot;
	public Vector3 PreviousRot{
		get{ return previousRot; }
		set{ previousRot = value; }
	}

	private GameObject mHeadJ;
	public GameObject HeadJ{
		get { return mHeadJ; }
		set{ mHeadJ = value; }
	}

	private bool mGamePaused;
	public bool GamePaused {
		get{ return mGamePaused; }
		set { mGamePaused = value; }
	}

	private bool mIsDead;
	public bool IsDead{
		get { return mIsDead; }
		set{ mIsDead = value; }
	}

	private bool mIsGameOverByThisHuman;
	public bool IsFinal {
		get { return mIsGameOverByThisHuman; }
		set{ mIsGameOverByThisHuman = value; }
	}

	public virtual void Awake () {

	}

	public virtual void Start () {

		mConstumeConfig = GetComponentInParent<CostumeConfig>();
		mAIConfig = GetComponentInParent<AIConfig>();
		mAttributeConfig = GetComponentInParent<AttributeConfig>();

		mCrowdAnimator = GetComponentInChildren<Animator>();

		//populate dictionary for bones
		LocalTransform[] bones = GetComponentsInChildren<LocalTransform>();
		// Add throws on a second child with the same BoneType, and the HeadJ lookup below throws
		// if no bone has that type.
		foreach (var bone in bones){
			BonesDictionary.Add(bone.BoneType, bone.gameObject);
		}

		mHeadJ = BonesDictionary[Bones.BoneType.HeadJ];

		mGender = mConstumeConfig.Gender;
		mFirstState = mAIConfig.FirstState;
		mStartOnNavigation = mAIConfig.StartOnNavigation;

		mHealth = mAttributeConfig.Health;
		mDamage = mAttributeConfig.Damage;
		mMeleePower = mAttributeConfig.MeleePower;

		mAgent = GetComponent<NavMeshAgent>();
			
		mMeleeIcon = transform.GetComponentInChildren<Arrow>().gameObject;
		mSpeechBubble = transform.GetComponentInChildren<SpeechBubble>();
		mSpeechBubble.gameObject.SetActive(false);

		mMeleeIcon.SetActive(false);
		// mThrowableIcon is filled in OnEnable, which Unity runs before Start.
		mThrowableIcon.SetActive(false);
		// Only raises the flag; the next Update decides visibility from distance.
		ShowMeleeIcon();
	}

	public virtual void OnEnable () {

		if (mThrowableIcon == null) {
			mThrowableIcon = transform.GetComponentInChildren<ThrowableIcon>().gameObject;
		}

		if (mCam == null) {
			mCam = FindObjectOfType<CamHandler>();
		}

		// Each subscription here is removed in OnDisable, so a disabled character receives none of
		// these events; keep the two lists matched.
		MissionManager.OnMissionEvent                           += cbMissionEventReceiver;
		HeroScript.OnWeaponChangeEvent                          += cbHeroWeaponChangeEventReceiver;
		UiMissionDetail.OnPlayButtonClickedEvent                += cbOnPlayButtonClickedEvent;
		HeroScript.OnMeleeStateChangeEvent                      += cbMeleeStateChangeEvent;
		MissionManager.OnGameOverEvent                          += cbGameOverEventReceiver;
		FpsHandler.OnScopeStateChange                           += cbScopeEventReceiver;
		InGameHudManager.OnGamePause                            += cbOnApplicationPauseEventReceiver;
	}

	public virtual void OnDisable () {
		MissionManager.OnMissionEvent                           -= cbMissionEventReceiver;
		HeroScript.OnWeaponChangeEvent                          -= cbHeroWeaponChangeEventReceiver;
		UiMissionDetail.OnPlayButtonClickedEvent                -= cbOnPlayButtonClickedEvent;
		HeroScript.OnMeleeStateChangeEvent                      -= cbMeleeStateChangeEvent;
		MissionManager.OnGameOverEvent                          -= cbGameOverEventReceiver;
		FpsHandler.OnScopeStateChange                           -= cbScopeEventReceiver;
		InGameHudManager.OnGamePause                            -= cbOnApplicationPauseEventReceiver;
	}

	public void ShowMeleeIcon () {
		// Dead characters and finished games never get the flag set.
		if (!IsDead && !MissionManagerRef.GameOver) {
			mShowMeleeIconFlag = true;
		}
	}

	/// <summary>
	/// Hiding acts at once, unlike showing, which waits for Update.
	/// </summary>
	public void HideMeleeIcon () {
		mShowMeleeIconFlag = false;
		mMeleeIcon.SetActive(false);
	}

	public void ShowThrowableIcon () {
		if (!IsDead && !MissionManagerRef.GameOver) {
			mShowThrowableIconFlag = true;
		}
	}

	public void HideThrowableIcon () {
		mShowThrowableIconFlag = false;
		mThrowableIcon.SetActive(false);
	}

	/// <summary>
	/// Gun and Melee both show the melee icon, Throwable swaps to the throwable icon, and Utility
	/// hides both; any other value changes nothing.
	/// </summary>
	public void cbHeroWeaponChangeEventReceiver(HeroScript.WeaponType type_){
		switch(type_){
		case HeroScript.WeaponType.Gun : 
			ShowMeleeIcon();
			HideThrowableIcon();
			break;
		case HeroScript.WeaponType.Melee : 
			ShowMeleeIcon();
			HideThrowableIcon();
			break;
		case HeroScript.WeaponType.Throwable : 
			ShowThrowableIcon();
			HideMeleeIcon();
			break;
		case HeroScript.WeaponType.Utility: 
			HideMeleeIcon();
			HideThrowableIcon();
			break;
		}
	}

	/// <summary>
	/// Tints the Crowd child red; PresenceNormal restores its default colour.
	/// </summary>
	public void PresenceHighLight () {
		gameObject.GetComponentInChildren<Crowd>().ChangeCharacterColor(Color.red);
	}

	public void PresenceNormal () {
		gameObject.GetComponentInChildren<Crowd>().ChangeCharacterColorToDefault();
	}
		
	public virtual void Update () {

		if (mIsDead) {
			return;
		}

		// Example with both flags set: with the hero 0.5 away, both the melee and throwable icons
		// are visible; at 5 away, only the throwable icon shows.
		if (mShowMeleeIconFlag) {
			float dist = Vector3.Distance(transform.position, Hero.transform.position);
			if (dist > mMinRange && dist < mMaxRange) {
				mMeleeIcon.SetActive(true);
			} else {
				mMeleeIcon.SetActive(false);	
			}
		}

		if (mShowThrowableIconFlag){
			float throwableRange = (mThrowableRange);
			float dist = Vector3.Distance(transform.position, Hero.transform.position);
			if (dist < throwableRange){
				mThrowableIcon.SetActive(true);
			} else {
				mThrowableIcon.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Freezes the AI and plays the melee animation facing the hero; a successful hero melee first
	/// marks this character dead.
	/// </summary>
	public void SetUpForMelee(int randNo_){
		if(Hero.MeleeResult){
			IsDead = true;
		}

		PauseAIState();

		// AlwaysAnimate keeps the melee animation running even when the character is off screen.
		mCrowdAnimator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		mCrowdAnimator.SetTrigger("Melee");
		mCrowdAnimator.SetInteger("RandomNumber", randNo_);
		mCrowdAnimator.SetBool("MeleeResultFlag", Hero.MeleeResult);

		// Position and euler rotation are saved before the character turns to face the hero and
		// the agent is disabled.
		previousPos = transform.position;
		previousRot = transform.rotation.eulerAngles;

		// mHero is already set here because Hero was read above through its caching getter.
		transform.LookAt(mHero.transform.position);
		mAgent.enabled = false;
		HideMeleeIcon();
		mShowMeleeIconFlag = false;
	}

	public virtual void ShowParticle (Location location_) {

	}
		
	private void cbMeleeStateChangeEvent (HeroScript.MeleeState state_){
		switch(state_){
		case HeroScript.MeleeState.START:
			HideMeleeIcon();
			break;
		case HeroScript.MeleeState.END:
			// Melee END shows the melee icon again even if the hero holds a throwable.
			ShowMeleeIcon();
			break;
		}		
	}

	/// <summary>
	/// At game over both icons are hidden, and the Show methods then refuse to set the flags again.
	/// </summary>
	private void cbGameOverEventReceiver(){
		HideMeleeIcon();
		HideThrowableIcon();
	}

	/// <summary>
	/// Only entering the scope hides the icons; leaving it restores nothing until a later Show
	/// call.
	/// </summary>
	private void cbScopeEventReceiver(bool state_){
		if(state_){
			HideMeleeIcon();
			HideThrowableIcon();
		}
	}

	/// <summary>
	/// Stores the pause state, which is readable through GamePaused.
	/// </summary>
	private void cbOnApplicationPauseEventReceiver(bool pause_){
		mGamePaused = pause_;
	}
		
	/// <summary>
	/// Handlers that subclasses must supply; cbMissionEventReceiver and cbOnPlayButtonClickedEvent
	/// are the ones subscribed in OnEnable.
	/// </summary>
	public abstract void ReceivedGunFier(bool hero_, bool isHeadShot_, float damage_, Transform source_);
	public abstract void BulletReached();
	public abstract void ReceivedThrowableAttack(bool hero_, Throwable.ThrowableType type_, float damage_, Transform source_);
	public abstract void ThrowableReached();
	public abstract void ReceivedMeleeAttack();
	public abstract void MeleeAttackReached();
	public abstract void ReceivedKnifeAttack(bool hero_, float damage_);
	public abstract void cbMissionEventReceiver (MissionManager.MissionEvent missionEvent_, GameObject go_);
	public abstract void OnPlayerLocationReached();
	public abstract void cbOnPlayButtonClickedEvent();
	public abstract void PauseAIState();
	public abstract void ResumeAIState();
}
