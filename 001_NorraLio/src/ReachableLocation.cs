/*
 * Acts as a node in a directional navigation graph under a DirectionalNavigationHandler, hiding
 * itself in Start. ActivateReachableLocations shows this node's neighbours in LocationList and
 * restarts their arrow timers. Selecting a shown neighbour runs cbSelected, which hides the
 * neighbours, finds a navmesh destination and updates the handler's current and previous
 * locations. Each frame, Update shows the arrow image only when the game is not paused and the
 * timer, pickable and crowd conditions all pass. PlayerReached forwards arrival to the configured
 * receiver groups.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ReachableLocation : MonoBehaviour
{
	public enum EntryType
	{
		ENTRY_FALL_FROM_SKY,
		ENTRY_IN_FROM_RIGHT,
	}

	[SerializeField]
	private List<Transform> 	_LocationList;
	public	 List<Transform> 	LocationList{ get { return _LocationList; }}

	[SerializeField]
	private bool				_IsAim;
	public   bool				IsAim{get{return _IsAim;}}

	[SerializeField]
	private bool				_IsLeftCrouch;
	public   bool				IsLeftCrouch{get{return _IsLeftCrouch;}}

	[System.Serializable]
	public class LocationReachedEventReceiver
	{
		public enum ReceiverType
		{
			HUMAN,
			PIGEON,
			VEHICAL,
			ANY,
		}

		[SerializeField]
		private ReceiverType 			_ReceiverType;
		[SerializeField]
		private List<GameObject> 		_Receivers;
		[SerializeField]
		private bool 					_OneShot;
		[SerializeField]
		private string 					_fnName = "OnPlayerLocationReached";

		public void Notify()
		{
			foreach (GameObject o in _Receivers)
			{
				// HUMAN, PIGEON and VEHICAL send to the child GameObject that holds that
				// component, and ANY sends to the receiver itself.
				switch (_ReceiverType)
				{
					case ReceiverType.HUMAN:
						o.GetComponentInChildren<Human> ().gameObject.SendMessage (_fnName);
						break;

					case ReceiverType.PIGEON:
						o.GetComponentInChildren<PigeonAI> ().gameObject.SendMessage (_fnName);
						break;

					case ReceiverType.VEHICAL:
						o.GetComponentInChildren<VehicleAI> ().gameObject.SendMessage (_fnName);
						break;

					case ReceiverType.ANY:
						o.SendMessage (_fnName);
						break;
				}
			}

			// With _OneShot the list is emptied after the first Notify, so later arrivals send
			// nothing for this group.
			if (_OneShot && (_Receivers.Count > 0))
			{
				_Receivers.Clear ();
			}
		}
	}

	[SerializeField]
	private List<LocationReachedEventReceiver>           _LocationReachedEventReceiverList;
	public   List<LocationReachedEventReceiver>			 LocationReachedEventReceiverList{get{return _LocationReachedEventReceiverList;}}

	[System.Serializable]
	public class CameraSetting
	{
		[SerializeField]
		private float 		_V_RotOffset;
		[SerializeField]
		private Vector3 	_InitRot;
		[SerializeField]
		private bool       	_UseDefault = true;
		[SerializeField]
		private Vector2 	_PanConstraint  = new Vector2 (150.0f, 120f);

		public bool     UseDefault{ get { return _UseDefault; } }
		public Vector2	PanConstraint{ get { return _PanConstraint; } }
		public float 	V_RotOffset{ get { return _V_RotOffset; } }
		public Vector3  InitRot{ get { return _InitRot; } }
	}

	[SerializeField]
	private CameraSetting 				_CamSetting;
	public   CameraSetting				CamSetting{ get { return _CamSetting; } }

	[SerializeField]
	private EntryType					_SelectedEntry;
	public   EntryType					SelectedEntry{ get { return _SelectedEntry; } }

	/// <summary>
	/// Keyed by each MicroMovement's target GameObject name; cbSelected reads the current
	/// location's table, not its own.
	/// </summary>
	private Dictionary<string, MicroMovement> 	mMicroMovementDict;

	private Ray          				mRay;
	private RaycastHit   				mHit;
	private LayerMask    				mLayerMask;
	private NavMeshHit 					mNavmeshHit;

	private DirectionalNavigationHandler 		mDirectionalNavigationHandler;

	private MicroMovement						mCurrSelectedMicroMovement;
	public  MicroMovement                       CurrSelectedMicroMovement
	{
		// IsMicroMovementActive always mirrors whether a micro movement is assigned.
		set
		{
			if (value == null)
			{
				mIsMicroMovementActive = false;
			}
			else
			{
				mIsMicroMovementActive = true;
			}
			mCurrSelectedMicroMovement = value;
		}
		get{return mCurrSelectedMicroMovement;}
	}

	private bool 					mIsMicroMovementActive;
	public  bool 					IsMicroMovementActive{get{return mIsMicroMovementActive;}}

	private MicroMovement.Type		mCurrMicroMovementType;
	public  MicroMovement.Type      CurrMicroMovementType{ get {return mCurrMicroMovementType; }}


	#region CONDITIONS
	/// <summary>
	/// Timer state is cleared by ResetCondtionStatementVariable, but mIsAllEnemyKilled is not, so a
	/// met crowd condition stays met.
	/// </summary>
	private float mTimerCounter;
	private bool  mIsTimerStarted;
	private bool  mIsTimerCondtionCompleted;
	private bool  mIsAllEnemyKilled;

	/// <summary>
	/// Conditions that gate the arrow: an ArrowDelayTime of 0 means no delay, None types mean no
	/// weapon requirement, and CrowdList names enemies that must all be dead.
	/// </summary>
	[System.Serializable]
	public class ConditionDataContainer
	{
		[SerializeField]
		private float						_ArrowDelayTime;
		[SerializeField]
		private AIConfig[]					_CrowdList;

		[SerializeField]
		private Throwable.ThrowableType 		_ThrowableTypeObject = Throwable.ThrowableType.None;
		[SerializeField]
		private UtilityItem.UtilityType 		_UtilityTypeObject 	 = UtilityItem.UtilityType.None;

		public float ArrowDelayTime{ get { return _ArrowDelayTime; } set { this._ArrowDelayTime = value; } }
		public Throwable.ThrowableType ThrowableTypeObject { get { return _ThrowableTypeObject; } set { this._ThrowableTypeObject = value; } }
		public UtilityItem.UtilityType UtilityTypeObject { get { return _UtilityTypeObject; } set { this._UtilityTypeObject = value; } }
		public AIConfig[] CrowdList{ get { return _CrowdList; } set { this._CrowdList = value; } }
	}

	[SerializeField]
	private ConditionDataContainer				_ConditionObject;
	#endregion


	/// <summary>
	/// Runs on the location being chosen, which hides itself first. A MicroMovement is found when
	/// the current location holds one whose target has this object's name.
	/// </summary>
	public void cbSelected()
	{
		gameObject.SetActive (false);

		if (mDirectionalNavigationHandler.CurrPlayerLocation.mMicroMovementDict.ContainsKey(gameObject.name))
		{
			CurrSelectedMicroMovement 	 = mDirectionalNavigationHandler.CurrPlayerLocation.mMicroMovementDict [gameObject.name];
			mCurrMicroMovementType 		 = mDirectionalNavigationHandler.CurrPlayerLocation.mMicroMovementDict [gameObject.name].MicroType;

			// The distance is picked by move type, for example LONG_JUMP gives index 0 and 2.44
			// units, while LADDER_CLIMB gives index 2 and 0 units.
			float distance = mDirectionalNavigationHandler.CurrPlayerLocation.mMicroMovementDict [gameObject.name].ImpactDistance [(int)mCurrMicroMovementType];

			// Places the destination behind the anticipation point along its local -Z, with that
			// transform's scale applied.
			Vector3 finalPos = CurrSelectedMicroMovement.AnticipationStartPoint.TransformPoint(0, 0, -distance);
			// Accepts a navmesh point within 1 unit, in area mask 1 only; if none is found the
			// handler's locations stay unchanged.
			if (NavMesh.SamplePosition (finalPos, out mNavmeshHit, 1.0f, 1))
			{
				// Must run before CurrPlayerLocation changes, because it hides the old current
				// location's neighbours.
				DeActivateReachableLocations ();
				mDirectionalNavigationHandler.PrePlayerLocation = mDirectionalNavigationHandler.CurrPlayerLocation;
				mDirectionalNavigationHandler.CurrPlayerLocation = this;
				DirectionalNavigationHandler.OnLocationSelected(mNavmeshHit.position);
			}
		}
		else
		{
			if (NavMesh.SamplePosition (transform.position, out mNavmeshHit, 1.0f, 1))
			{
				DeActivateReachableLocations ();
				mDirectionalNavigationHandler.PrePlayerLocation = mDirectionalNavigationHandler.CurrPlayerLocation;
				mDirectionalNavigationHandler.CurrPlayerLocation = this;
				DirectionalNavigationHandler.OnLocationSelected(mNavmeshHit.position);
			}
		}
	}

	public void cbMicroMovementOver()
	{
		// Clears the move first. If called after a successful cbSelected, CurrPlayerLocation is
		// already this location, so the lookup uses this location's own table with its own name.
		// Unless a MicroMovement here targets itself, the plain branch sends the player to this
		// location's own navmesh point.
		CurrSelectedMicroMovement = null;
		cbSelected ();
	}

	public Vector3 GetGroundPos()
	{
		// Searches within 10 units; with no hit it returns Vector3.zero, which cannot be told
		// apart from a real hit at the origin.
		if (NavMesh.SamplePosition (transform.position, out mNavmeshHit, 10.0f, 1))
		{
			return mNavmeshHit.position;
		}

		return Vector3.zero;
	}

	private void Start ()
	{
		// Requires an Image among the children, since SetArrowGraphics uses it directly.
		SetArrowGraphics (false);

		mMicroMovementDict = new Dictionary<string, MicroMovement> ();
		// GetComponents returns an empty array rather than null when none exist, so the loop then
		// adds nothing.
		MicroMovement[] microMovements = GetComponents<MicroMovement>();

		if (microMovements != null)
		{
			foreach (MicroMovement m in microMovements)
			{
				// Two MicroMovements whose targets share a name make Dictionary.Add throw.
				mMicroMovementDict.Add (m.ReachableTarget.gameObject.name, m);
			}
		}

		// The handler must be an ancestor of this location.
		mDirectionalNavigationHandler = GetComponentInParent<DirectionalNavigationHandler> ();

		gameObject.SetActive (false);
	}

	public void ActivateReachableLocations()
	{
		foreach (Transform t in _LocationList)
		{
			t.gameObject.SetActive (true);
			// Restarts each neighbour's arrow delay every time the player arrives here.
			t.GetComponent<ReachableLocation> ().ResetCondtionStatementVariable ();
		}
	}

	public void DeActivateReachableLocations()
	{
		// Hides the current location's neighbours, which include the one being selected, not this
		// location's own list.
		foreach (Transform t in mDirectionalNavigationHandler.CurrPlayerLocation.LocationList)
		{
			t.gameObject.SetActive (false);
		}

	}

	public void PlayerReached()
	{
		// Groups are notified in list order.
		foreach (LocationReachedEventReceiver r in LocationReachedEventReceiverList)
		{
			r.Notify ();
		}
	}

	private Vector3 RotateVectorXZ(float angle_ ,Vector3 targetPos_)
	{
		double cosA = Mathf.Cos (angle_ * Mathf.Deg2Rad) * Mathf.Rad2Deg;
		double sinA = Mathf.Sin (angle_ * Mathf.Deg2Rad) * Mathf.Rad2Deg;
		double x = (targetPos_.x - transform.position.x);
		double z = (targetPos_.z - transform.position.z);
		double rotX = (x * cosA) - (z * sinA);
		z = (x * sinA) + (z * cosA);
		x = rotX;
		x += transform.position.x;
		z += transform.position.z;

		targetPos_.x = (float)x;
		targetPos_.z = (float)z;

		return targetPos_;
	}

	#region [Handle Arrow Visibility]
		/// <summary>
		/// Set externally through the handler's arrow methods; it only vetoes the arrow after all
		/// other checks pass.
		/// </summary>
		private bool	mHandleArrowCondition = true;
		public  bool    HandleArrowCondition
		{
			get{return mHandleArrowCondition;}
			set{mHandleArrowCondition = value;}
		}

		private void SetArrowGraphics(bool enable_)
		{
			GetComponentInChildren<Image>().enabled = enable_;
		}

		private void Update()
		{
			// Hides the arrow first so that every early return leaves it hidden. Later checks run
			// only when earlier ones pass, so the crowd check is reached only after the timer and
			// pickable checks succeed.
			SetArrowGraphics (false);

			//return when pausescreen is enabled
			if(mDirectionalNavigationHandler.HeroRef.InGameHudManagerInstance.IsPauseScreenOn)
			{
				return;
			}

			if(CheckTimerCondition() == false)
			{
				return;
			}

			if(GetPickableCondtionStatus () == false)
			{
				return;
			}

			if(GetCrowdCondtionStatus () == false)
			{
				return;
			}

			if (mHandleArrowCondition)
			{
				SetArrowGraphics (true);
			}
		}

		private bool CheckTimerCondition()
		{
			//if no timer is associated with the arrow then ignore timer condition
			if(_ConditionObject.ArrowDelayTime == 0)
			{
				return true;
			}

			if(_ConditionObject.ArrowDelayTime > 0 && mIsTimerStarted == false)
			{
				mIsTimerStarted = true;
				mTimerCounter   = _ConditionObject.ArrowDelayTime;
			}

			if(mIsTimerStarted == true && mIsTimerCondtionCompleted == false)
			{
				mTimerCounter -= Time.unscaledDeltaTime;
			}
	
			
			// The counter must go strictly below zero; reaching exactly 0 does not complete the
			// timer.
			if(mTimerCounter < 0 && mIsTimerCondtionCompleted == false)
			{
				mIsTimerCondtionCompleted = true;
			}

			if(mIsTimerCondtionCompleted == true)
			{
				return true;
			}

			return false;
		}

		private bool GetPickableCondtionStatus()
		{
			//check pickables condition first
			if (_ConditionObject.ThrowableTypeObject == Throwable.ThrowableType.None && _ConditionObject.UtilityTypeObject == UtilityItem.UtilityType.None)
			{
				return true;
			}

			bool result = false;

			//throwable condition
			if(_ConditionObject.ThrowableTypeObject != Throwable.ThrowableType.None && mDirectionalNavigationHandler.HeroRef.CurrWeapon.Type == HeroScript.WeaponType.Throwable &&  ((HeroScript.WeaponThrowable)mDirectionalNavigationHandler.HeroRef.CurrWeapon).ThrowableType == _ConditionObject.ThrowableTypeObject)
			{
				result = true;
			}

			//utility condition
			if(_ConditionObject.UtilityTypeObject != UtilityItem.UtilityType.None && mDirectionalNavigationHandler.HeroRef.CurrWeapon.Type == HeroScript.WeaponType.Utility &&  ((HeroScript.WeaponUtility)mDirectionalNavigationHandler.HeroRef.CurrWeapon).UtilityType == _ConditionObject.UtilityTypeObject)
			{
				result = true;
			}

			if(result)
			{
				return true;
			}

			return false;
		}

		private bool GetCrowdCondtionStatus()
		{
			// An empty CrowdList gives 0 == 0 and passes at once. Entries without a CrowdAI child
			// count as completed.
			int crowdCondtionCompletedCounter = 0;

			//if its already done then no point of checking this thing again
			if(mIsAllEnemyKilled)
			{
				return true;
			}

			for(int i=0; i< _ConditionObject.CrowdList.Length; i++)
			{
				if(_ConditionObject.CrowdList[i].GetComponentInChildren<CrowdAI>())
				{
					if(_ConditionObject.CrowdList[i].GetComponentInChildren<CrowdAI>().IsDead)
					{
						crowdCondtionCompletedCounter++;
					}
				}
				else
				{
					//something is wrong - destroy occured or null crowd type placed at 0 index
					crowdCondtionCompletedCounter++;
				}
			}


			if(crowdCondtionCompletedCounter == _ConditionObject.CrowdList.Length)
			{
				mIsAllEnemyKilled = true;
				return true;
			}

			return false;
		}


		public void ResetCondtionStatementVariable()
		{
			// Resets only the timer; the crowd result is kept.
			mIsTimerStarted 			= false;
			mIsTimerCondtionCompleted	= false;
			mTimerCounter				= 0;
		}

		private void OnEnable()
		{
		}

		private void OnDisable()
		{
		}

		#endregion [Handle Arrow Visibility]
}
