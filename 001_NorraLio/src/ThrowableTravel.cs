/*
 * Flies a thrown object to a Human in two phases, driven by flags that Update checks. Throw starts
 * phase one: it plays a sound, detaches the object, freezes the human's agent and slows its
 * animator. When the object reaches a point above the target, Human.ThrowableReached runs. If
 * bouncing is allowed, GotHit picks a landing point and Bounce starts phase two, which ends by
 * deactivating the object. A mission-success throw activates the win camera once, within 5 units.
 */
using UnityEngine;
using DG.Tweening;

public class ThrowableTravel : MonoBehaviour
{
	private Transform mTargetTrans;
	private Vector3	 mModifiedPos;
	private bool	 mFirstTransition;
	private bool	 mSecondTransition;
	/// <summary>
	/// Gives 8 degrees per second of orbit and 4 units per second of travel, since the step is
	/// deltaTime * 8 / 2.
	/// </summary>
	private float    mSpeed = 8.0f;

	[SerializeField]
	private bool 	_CanBounce = true;
	public bool 	CanBounce{set { _CanBounce = value; }}

	[SerializeField]
	private float 	_Range = 10.0f;

	private bool           mMissionSuccess;
	private bool           mSuccessCameraSwitchedOn;
	private HeroScript		mHero;
	public HeroScript Hero
	{
		get
		{
			if (mHero == null)
			{
				mHero = FindObjectOfType<HeroScript> ();
			}

			return mHero;
		}
	}

	private Human	mHuman;

	void Update()
	{
		if (mFirstTransition)
		{
			// Recomputed every frame, one local unit above the target, so the flight follows a
			// moving target.
			mModifiedPos = mTargetTrans.TransformPoint (0.0f, 1.0f, 0.0f);
			transform.RotateAround(mTargetTrans.position, transform.right, Time.deltaTime * mSpeed);
			transform.position = Vector3.MoveTowards (transform.position, mModifiedPos, Time.deltaTime * mSpeed / 2.0f);

		    float distance = Vector3.Distance (transform.position, mModifiedPos);

			// Exact equality works because MoveTowards lands exactly on the goal once the step
			// covers the remaining distance.
			if (distance == 0)
			{
				mFirstTransition = false;
				mHuman = mTargetTrans.gameObject.GetComponentInParent<Human> ();
				mHuman.ThrowableReached ();

				if (_CanBounce)
				{
					GotHit ();
				}
			}

			if (mMissionSuccess && !mSuccessCameraSwitchedOn && (distance < 5))
			{
				FindObjectOfType<WinCamHandler> ().Activate (mTargetTrans, WinCamHandler.WinType.Throwable);
				// The flag makes the win camera activate only once per throw.
				mSuccessCameraSwitchedOn = true;
			}
		}

		if (mSecondTransition)
		{
			transform.RotateAround(mTargetTrans.position, transform.right, Time.deltaTime * mSpeed);
			transform.position = Vector3.MoveTowards (transform.position, mModifiedPos, Time.deltaTime * mSpeed / 2.0f);
			if (Vector3.Distance (transform.position, mModifiedPos) == 0)
			{
				mSecondTransition = false;
				// The object is deactivated, not destroyed.
				transform.gameObject.SetActive (false);
			}
		}
	}

	private void GotHit()
	{
		Collider[] Colliders = Physics.OverlapSphere(transform.position, _Range);
		// The default landing point is near the target, with x and z drawn from two separate
		// unit-circle samples, so each offset lies within ±1.
		Vector3 pos = mTargetTrans.position + new Vector3(Random.insideUnitCircle.x, 0, Random.insideUnitCircle.y);

		foreach (Collider c in Colliders)
		{
			// The first Dustbin in OverlapSphere's result order wins, which is not necessarily the
			// nearest one.
			if (c.GetComponent<Dustbin> () != null)
			{
				pos = c.gameObject.transform.position;
				break;
			}
		}

		Bounce (pos);
	}

	public void Throw(Transform target_, Throwable.ThrowableType type_, bool missionSuccss_)
	{
		SoundManager.Instance.PlaySFXSound(SoundManager.SFX.THROWABLE, false, 1f);

		mFirstTransition = true;
		mMissionSuccess  = missionSuccss_;
		transform.parent = null;
		mTargetTrans	 = target_;
		transform.LookAt (target_.position);

		// Here target_ must hold Human itself, whereas arrival in Update looks for Human in the
		// target's parents; Bounce later restores the animator speed to 1.
		mHuman 		                    = target_.GetComponent<Human> ();
		mHuman.HideThrowableIcon ();
		mHuman.Agent.speed 	 		 	= 0.0f;
		mHuman.CrowdAnimator.speed 	 	= 0.1f;
	}

	public void Bounce(Vector3 targetPos_)
	{
		mSecondTransition 	 			= true;
		// Reuses mModifiedPos as the bounce destination; phase one no longer overwrites it because
		// its flag is already cleared.
		mModifiedPos 		 			= targetPos_;
		transform.LookAt (targetPos_);

		mHuman.ShowParticle (Location.ThrowableCoins);
		mHuman.CrowdAnimator.speed 	 	= 1.0f;
	}
}
