/*
 * Holds precomputed hashes of the hero Animator's trigger, parameter and state names, so callers
 * can set triggers and parameters and compare states by int instead of by string. Each Is-In
 * predicate reads the static HeroScript.CurrState and checks it against one group of state hashes,
 * such as every movement, aim or reload variant. That lets other code ask which phase the hero is
 * in without knowing the individual weapon variants. The two IsState methods apply the same kind
 * of grouping to a hash passed in by the caller.
 */
using UnityEngine;

public static class HeroAnimData
{
	public enum EnemyAttackType
	{
		Punch,
		ButtStomp
	}

	//TRIGGER
	public static readonly int TRIGGER_ENTRY 				= Animator.StringToHash ("FirstEntry");
	public static readonly int TRIGGER_MOVEMENT 			= Animator.StringToHash ("Movement");
	public static readonly int TRIGGER_MICRO_MOVEMENT 		= Animator.StringToHash ("MicroMovement");
	public static readonly int TRIGGER_CROUCH 				= Animator.StringToHash ("Crouch");
	public static readonly int TRIGGER_AIM 					= Animator.StringToHash ("Aim");
	public static readonly int TRIGGER_ATTACK 				= Animator.StringToHash ("Attack");
	public static readonly int TRIGGER_MELEE_WAITING		= Animator.StringToHash ("MeleeWait");
	public static readonly int TRIGGER_RELOAD				= Animator.StringToHash ("Reload");
	public static readonly int TRIGGER_HURT					= Animator.StringToHash ("Hurt");
	public static readonly int TRIGGER_DEATH				= Animator.StringToHash ("Death");
	public static readonly int TRIGGER_INTERRUPT_ENTRY		= Animator.StringToHash ("InterruptEntry");
	public static readonly int TRIGGER_USER_REACTED_ON		= Animator.StringToHash ("UserReactedOn");
	public static readonly int TRIGGER_OBJECT_PULL_IN		= Animator.StringToHash ("ObjectPullIn");
	public static readonly int TRIGGER_OBJECT_PULL_OUT		= Animator.StringToHash ("ObjectPullOut");

	//PARAM
	public static readonly int PARAM_SPEED								= Animator.StringToHash ("Speed");
	public static readonly int PARAM_TIME_SCALE							= Animator.StringToHash ("TimeScale");
	public static readonly int PARAM_IS_LEFT_CROUCH						= Animator.StringToHash ("IsLeftCrouch");
	public static readonly int PARAM_WEAPON_TYPE						= Animator.StringToHash ("WeaponType");
	public static readonly int PARAM_GUN_TYPE							= Animator.StringToHash ("GunType");
	public static readonly int PARAM_THROWABLE_TYPE						= Animator.StringToHash ("ThrowableType");
	public static readonly int PARAM_UTILITY_TYPE						= Animator.StringToHash ("UtilityType");
	public static readonly int PARAM_MELEE_RESULT_FLAG					= Animator.StringToHash ("MeleeResultFlag");
	public static readonly int PARAM_ROLE								= Animator.StringToHash ("Role");
	public static readonly int PARAM_UPGRADE							= Animator.StringToHash ("Upgrade");
	public static readonly int PARAM_MELEE_RANDOM						= Animator.StringToHash ("MeleeRandom");
	public static readonly int PARAM_RANDOM								= Animator.StringToHash ("RandomNo");
	public static readonly int PARAM_MELEE_IS_FAIL_BY_FEMALE			= Animator.StringToHash ("MeleeFailByFemale");
	public static readonly int PARAM_MICRO_MOVEMENT_TYPE				= Animator.StringToHash ("MicroMovementType");
	public static readonly int PARAM_IS_ALLOWED_FOR_IMMEDIATE_ATTACK	= Animator.StringToHash ("IsAllowedForImmediateAttack");
	public static readonly int PARAM_OBJECT_ID							= Animator.StringToHash ("ObjectId");
	public static readonly int PARAM_CELEBRATION						= Animator.StringToHash ("Celebration");
	public static readonly int PARAM_ENTRY_ID							= Animator.StringToHash ("EntryId");

	//STATE
	public static readonly int STATE_ENTRY_DECISION 				= Animator.StringToHash ("EntryDecision");
	public static readonly int STATE_ENTRY_00 						= Animator.StringToHash ("Entry00");
	public static readonly int STATE_ENTRY_01 						= Animator.StringToHash ("Entry01");
	public static readonly int STATE_IDLE 							= Animator.StringToHash ("Idle");
	public static readonly int STATE_MOVEMENT_MELEE					= Animator.StringToHash ("Movement_Melee");
	public static readonly int STATE_MOVEMENT_THROWABLE				= Animator.StringToHash ("Movement_Throwable");
	public static readonly int STATE_MOVEMENT_UTILITY				= Animator.StringToHash ("Movement_Utility");
	public static readonly int STATE_MOVEMENT_PISTOL				= Animator.StringToHash ("Movement_Pistol");
	public static readonly int STATE_MOVEMENT_SHOT_GUN				= Animator.StringToHash ("Movement_ShotGun");
	public static readonly int STATE_MOVEMENT_SNIPER				= Animator.StringToHash ("Movement_Sniper");
	public static readonly int STATE_PULL_IN_PISTOL					= Animator.StringToHash ("Pull_In_Pistol");
	public static readonly int STATE_PULL_IN_SNIPER					= Animator.StringToHash ("Pull_In_Sniper");
	public static readonly int STATE_PULL_IN_OBJECT					= Animator.StringToHash ("Pull_In_Object");
	public static readonly int STATE_MOVEMENT_ANTICIPATION			= Animator.StringToHash ("Anticipation");
	public static readonly int STATE_MOVEMENT_LANDING				= Animator.StringToHash ("Landing");
	public static readonly int STATE_CROUCH_LEFT					= Animator.StringToHash ("CrouchLeft");
	public static readonly int STATE_CROUCH_RIGHT					= Animator.StringToHash ("CrouchRight");
	public static readonly int STATE_RELOAD_PISTOL					= Animator.StringToHash ("ReloadPistol");
	public static readonly int STATE_RELOAD_SHOT_GUN				= Animator.StringToHash ("ReloadShotGun");
	public static readonly int STATE_RELOAD_SNIPER					= Animator.StringToHash ("ReloadSniper");
	public static readonly int STATE_AIM_MELEE						= Animator.StringToHash ("Aim_Melee");
	/// <summary>
	/// The hashed name is MeleePreState, and none of the group checks below includes this hash, so
	/// IsInAimState is false while the hero is in this state.
	/// </summary>
	public static readonly int STATE_AIM_MELEE_PRE					= Animator.StringToHash ("MeleePreState");
	public static readonly int STATE_AIM_THROWABLE					= Animator.StringToHash ("Aim_Throwable");
	public static readonly int STATE_AIM_PISTOL						= Animator.StringToHash ("Aim_Pistol");
	public static readonly int STATE_AIM_SHOT_GUN					= Animator.StringToHash ("Aim_ShotGun");
	public static readonly int STATE_AIM_SNIPER						= Animator.StringToHash ("Aim_Sniper");
	public static readonly int STATE_MELEE_WAITING					= Animator.StringToHash ("MeleeWaiting");
	public static readonly int STATE_MELEE_SUCCESS_1				= Animator.StringToHash ("SuccessType1");
	public static readonly int STATE_MELEE_SUCCESS_2				= Animator.StringToHash ("SuccessType2");
	public static readonly int STATE_MELEE_SUCCESS_3				= Animator.StringToHash ("SuccessType3");
	public static readonly int STATE_MELEE_SUCCESS_4				= Animator.StringToHash ("SuccessType4");
	public static readonly int STATE_MELEE_SUCCESS_5				= Animator.StringToHash ("SuccessType5");
	public static readonly int STATE_MELEE_SUCCESS_6				= Animator.StringToHash ("SuccessType6");
	public static readonly int STATE_MELEE_SUCCESS_7				= Animator.StringToHash ("SuccessType7");
	public static readonly int STATE_MELEE_SUCCESS_8				= Animator.StringToHash ("SuccessType8");
	public static readonly int STATE_MELEE_SUCCESS_9				= Animator.StringToHash ("SuccessType9");
	public static readonly int STATE_MELEE_SUCCESS_10				= Animator.StringToHash ("SuccessType10");
	public static readonly int STATE_WAIT_FOR_IMMEDIATE_ATTACK		= Animator.StringToHash ("WaitForImmediateAttack");
	public static readonly int STATE_THROW							= Animator.StringToHash ("Throw");
	public static readonly int STATE_SHOOT_PISTOL					= Animator.StringToHash ("Shoot_Pistol");
	public static readonly int STATE_SHOOT_SHOT_GUN 				= Animator.StringToHash ("Shoot_ShotGun");
	public static readonly int STATE_SHOOT_SNIPER					= Animator.StringToHash ("Shoot_Sniper");
	public static readonly int STATE_CELEBRATION_STEP01				= Animator.StringToHash ("Step01");
	public static readonly int STATE_CELEBRATION_STEP02				= Animator.StringToHash ("Step02");
	public static readonly int STATE_CELEBRATION_STEP03				= Animator.StringToHash ("Step03");

	//Logic functions
	public static bool IsInEntryDecisionState(){
		// Every predicate reads the same static value, so its answer is only as current as the
		// state HeroScript last stored.
		if (HeroScript.CurrState == HeroAnimData.STATE_ENTRY_DECISION) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInEntryState(){
		// The two entry variants count as one phase. A current state of Entry01 returns true here,
		// while IsInEntryDecisionState returns false for it.
		if (HeroScript.CurrState == HeroAnimData.STATE_ENTRY_00 || HeroScript.CurrState == HeroAnimData.STATE_ENTRY_01) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInIdleState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_IDLE) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInRunningState(){
		// Only the five movement variants listed here are tested, so a current state of
		// Movement_Utility returns false.
		if (HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_MELEE || HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_THROWABLE || HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_PISTOL || 
			HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_SNIPER || HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_SHOT_GUN) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInObjectPullInState(){
		// The pistol, sniper and generic object pull-in states are grouped together as a single
		// phase.
		if (HeroScript.CurrState == HeroAnimData.STATE_PULL_IN_PISTOL || HeroScript.CurrState == HeroAnimData.STATE_PULL_IN_SNIPER || HeroScript.CurrState == HeroAnimData.STATE_PULL_IN_OBJECT) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInMicroMovementState(){
		// Anticipation and Landing are the two states grouped as micro movement.
		if (HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_ANTICIPATION || HeroScript.CurrState == HeroAnimData.STATE_MOVEMENT_LANDING) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInCrouchState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_CROUCH_LEFT || HeroScript.CurrState == HeroAnimData.STATE_CROUCH_RIGHT) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInReloadState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_RELOAD_PISTOL || HeroScript.CurrState == HeroAnimData.STATE_RELOAD_SHOT_GUN || HeroScript.CurrState == HeroAnimData.STATE_RELOAD_SNIPER) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInAimState(){
		// All five weapon aim variants count, the shotgun one included.
		if (HeroScript.CurrState == HeroAnimData.STATE_AIM_MELEE || HeroScript.CurrState == HeroAnimData.STATE_AIM_THROWABLE || HeroScript.CurrState == HeroAnimData.STATE_AIM_PISTOL || 
			HeroScript.CurrState == HeroAnimData.STATE_AIM_SNIPER || HeroScript.CurrState == HeroAnimData.STATE_AIM_SHOT_GUN) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInMeleeWaitState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_MELEE_WAITING) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInShootState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_SHOOT_PISTOL || HeroScript.CurrState == HeroAnimData.STATE_SHOOT_SNIPER) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInThrowState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_THROW) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInMeleeSuccessState(){
		// The ten success variants are checked one by one, so adding an eleventh variant needs
		// both a new constant and a new clause here.
		if (HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_1 || HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_2 ||
			HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_3 || HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_4 ||
			HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_5 || HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_6 || 
			HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_7 || HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_8 ||
			HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_9 || HeroScript.CurrState == HeroAnimData.STATE_MELEE_SUCCESS_10) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInWaitForImmediateMeleeAttackState(){
		if (HeroScript.CurrState == HeroAnimData.STATE_WAIT_FOR_IMMEDIATE_ATTACK) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInCelebration(){
		// The three celebration steps are treated as one phase.
		if (HeroScript.CurrState == HeroAnimData.STATE_CELEBRATION_STEP01 || HeroScript.CurrState == HeroAnimData.STATE_CELEBRATION_STEP02 || HeroScript.CurrState == HeroAnimData.STATE_CELEBRATION_STEP03) {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsInWaitForUserReaction(){
		// The result is true only in Step02, so whenever it is true, IsInCelebration is also true.
		if (HeroScript.CurrState == HeroAnimData.STATE_CELEBRATION_STEP02) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Unlike the Is-In predicates, this tests a hash supplied by the caller, so it works for any
	/// state hash the caller holds and not only HeroScript.CurrState.
	/// </summary>
	public static bool IsStateAim(int nameHash){
		if (nameHash == HeroAnimData.STATE_AIM_MELEE || nameHash == HeroAnimData.STATE_AIM_THROWABLE || nameHash == HeroAnimData.STATE_AIM_PISTOL || nameHash == HeroAnimData.STATE_AIM_SNIPER) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// This checks the same three reload hashes as IsInReloadState, but against a supplied hash, so
	/// the two lists have to be changed together.
	/// </summary>
	public static bool IsStateReload(int nameHash){
		if (nameHash == HeroAnimData.STATE_RELOAD_PISTOL || nameHash == HeroAnimData.STATE_RELOAD_SHOT_GUN || nameHash == HeroAnimData.STATE_RELOAD_SNIPER) {
			return true;
		} else {
			return false;
		}
	}
}
