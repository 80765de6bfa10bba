/*
 * Moves a rigidbody vehicle through the children of _wayPoint, pausing at each for its WayPoint
 * wait time and applying an end-of-route Type after the last. The play button event starts
 * driving. Wait stops the vehicle, Update counts out delay, and Delay restarts it toward the
 * current waypoint, while FixedUpdate steers, steps and detects arrival. In auto mode a CrowdAI
 * rider's DriveAutoRickshaw is told 0 on stopping and 1 on moving. A non-auto vehicle halts while
 * a CrowdAI is in its trigger.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class VehicleAI : MonoBehaviour
{
	private Transform target;

	private Rigidbody rbVehicle;
	[SerializeField]
	private GameObject _wayPoint;
	private List<Transform> mWayPoints;
	private int pointNo = 0;
	/// <summary>
	/// Seconds to wait before moving again; starts from the inspector, is replaced by each reached
	/// waypoint's WaitTime, and a negative value never resumes.
	/// </summary>
	[SerializeField]
	private float delay;
	[SerializeField]
	private float moveSpeed;
	[SerializeField]
	private float rotateSpeed;
	[SerializeField]
	private bool isReachedLocation;
	[SerializeField]
	private bool isAuto;
	private bool isDrive = false;
	private bool isCollide = false;
	private float speed = 0;
	private float mTime = 0;
	private bool isWait = false;
	private Vector3 dir;
	private float dist;
	private float move;
	[SerializeField]
	private Type _Type;
	[SerializeField]
	private Animator anim;
	private bool isFirstTimeAuto = true;
	private CrowdAI _CrowdAI;
	[SerializeField]
	private TypeVehicle _TypeVehicle;
	[SerializeField]
	private List<GameObject> mListVehicles;

	private ThreeDSoundHandler mThreeSoundHandleRef;

	private enum Type{Stopping, ReverseTravelling, LoopFromFirst}

	private enum TypeVehicle {Type0, Type1, TypeAny}

	void Awake(){
		// One vehicle model is shown and its Animator replaces anim; with an empty list the
		// inspector's anim is kept.
		if (mListVehicles.Count != 0) {
			foreach (GameObject go in mListVehicles) {
				go.SetActive (false);
			}
			VehicleSelection ();
		}
	}

	void Start ()
	{
		_CrowdAI = GetComponentInChildren<CrowdAI>();
		startAuto();	
		mThreeSoundHandleRef = GetComponent<ThreeDSoundHandler>();
	}

	private void startAuto(){
		mWayPoints = new List <Transform>();
		for(int i=0; i< _wayPoint.transform.childCount; i++) {
			mWayPoints.Add (_wayPoint.transform.GetChild(i));
		}
		rbVehicle = GetComponent<Rigidbody>();
		target = mWayPoints[pointNo];
		speed = 0;
		// In auto mode the rider's agent and colliders are turned off, so it neither navigates nor
		// collides on its own while carried.
		if(isAuto && _CrowdAI) {
            _CrowdAI.Agent.enabled = false;
            _CrowdAI.GetComponentInChildren<CapsuleCollider> ().enabled = false;
            _CrowdAI.GetComponentInChildren<SphereCollider> ().enabled = false;
		}
	}

	public void OnEnable()
	{
		MissionManager.OnMissionEvent += this.MissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent += this.OnPlayButtonEventReceiver;
	}

	public void OnDisable()
	{
		MissionManager.OnMissionEvent -= this.MissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent -= this.OnPlayButtonEventReceiver;
    }

	private void MissionEventReceiver(MissionManager.MissionEvent missionEvent_, GameObject go_)
	{
		switch (missionEvent_)
		{
		case MissionManager.MissionEvent.BulletFired :
			
			break;
		case MissionManager.MissionEvent.SomeoneGotKilled :
		
			break;
		default:
			break;
		}
	}

    private void OnPlayButtonEventReceiver()
    {
        if (!isReachedLocation) {
            isDrive = true;
            StartCoroutine(Wait());
        }
    }

    private void ReachedLocation(){
		isDrive = true;
		StartCoroutine(Wait());
	}

	private IEnumerator Wait(){
		if(isDrive){
			isWait = true;
			anim.SetBool ("IsDrive", false);
			speed = 0;
			if(isAuto){
				// Only the first stop of an auto vehicle waits an extra second before telling the
				// rider to stop.
				if(isFirstTimeAuto){
					isFirstTimeAuto = false;
					yield return new WaitForSeconds(1.0f);
				}
				if(_CrowdAI)
					_CrowdAI.CurrentAIState.GetComponent<DriveAutoRickshaw>().AutoRikshawDriveReceiver(0);
			}
		}
	}

	private void Delay(){
		isWait = false;
		speed = moveSpeed;
		target = mWayPoints[pointNo];
		anim.SetBool ("IsDrive", true);
		mThreeSoundHandleRef.PlaySound(true, 1f);
		if(isAuto && _CrowdAI)
			_CrowdAI.CurrentAIState.GetComponent<DriveAutoRickshaw>().AutoRikshawDriveReceiver(1);
	}

	void Update(){
		if (isDrive && isWait && delay >= 0){
			mTime += Time.deltaTime;
			if(mTime > delay){
				mTime = 0;
				this.Delay();
			}
		}
	}

	void FixedUpdate ()
	{
		if (isDrive) {
			dir = target.position - transform.position;
			dist = dir.magnitude;
			dir = dir.normalized;
			move = speed * Time.fixedDeltaTime;

			if (dist > 0)
			{
				RotateTowards(transform, target.transform);
			}

			// Arrival is when one step would overshoot: at speed 5 and a 0.02 s step, move is 0.1,
			// so arrival comes inside 0.1 units; that step is zeroed, leaving the vehicle just
			// short of the point.
			if (move > dist)
			{
				dist = 0;
				move = dist;
				// Read before pointNo changes, so the wait time belongs to the waypoint just
				// reached.
				delay = mWayPoints [pointNo].GetComponent<WayPoint>().WaitTime;
				
				if ((pointNo < (mWayPoints.Count - 1))) {
					pointNo++;
				} else {
					// SetType runs before Wait, so with Stopping isDrive is already false and Wait
					// does nothing.
					SetType ( _Type );
				}
				StartCoroutine (Wait ());
			}
			
			if (!isCollide) {
				rbVehicle.MovePosition (transform.position + (dir * move));
			}
		}
	}

	public virtual void RotateTowards(Transform goTransform_, Transform target_)
	{
		if (target_ != null)
		{
			Vector3 dir = (target_.position - goTransform_.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation(dir);
			// Inside FixedUpdate deltaTime is the fixed step, so rotateSpeed 5 at 0.02 s turns a
			// tenth of the remaining angle per step.
			goTransform_.rotation = Quaternion.Slerp(goTransform_.rotation, lookRotation, Time.deltaTime * rotateSpeed);
		}
	}		
	
	private void SetType(Type type_) {
		if (_Type == Type.Stopping) {
			isDrive = false;
			anim.SetBool ("IsDrive", false);
			mThreeSoundHandleRef.StopSound();
			if(isAuto && _CrowdAI)
				_CrowdAI.CurrentAIState.GetComponent<DriveAutoRickshaw>().AutoRikshawDriveReceiver(0);
		} else if (_Type == Type.ReverseTravelling) {
			pointNo = 0;
			mWayPoints.Reverse();
		} else if(_Type == Type.LoopFromFirst){
			pointNo = 0;
		}
	}

	private void OnTriggerEnter(Collider collision) {
        var obj = collision.gameObject;
		if (obj.GetComponentInParent<CrowdAI>()) {
			// Only a non-auto vehicle is halted by a crowd character; sound stops either way.
			if (!isAuto) {		
				isCollide = true;
			}
			mThreeSoundHandleRef.StopSound ();
		}
	}

	private void OnTriggerStay(Collider collision) {
        var obj = collision.gameObject;
		if (obj.GetComponentInParent<CrowdAI>()) {
			if (!isAuto) {		
				isCollide = true;
			}
		}
	}

	private void OnTriggerExit(Collider collisionInfo) {
			if (isCollide) {
				isCollide = false;
				mThreeSoundHandleRef.PlaySound(true, 1);
			}
	}

	private void VehicleSelection(){
		switch (_TypeVehicle) {
		case TypeVehicle.Type0:
			mListVehicles [0].SetActive (true);
			anim = mListVehicles [0].GetComponentInChildren<Animator> ();
			break;

		case TypeVehicle.Type1:
			mListVehicles [1].SetActive (true);
			anim = mListVehicles [1].GetComponentInChildren<Animator> ();
			break;

		case TypeVehicle.TypeAny:
			// Integer Random.Range excludes the upper bound, so any listed vehicle can be picked.
			int num = UnityEngine.Random.Range (0, mListVehicles.Count);
			mListVehicles [num].SetActive (true);
			anim = mListVehicles [num].GetComponentInChildren<Animator> ();
			break;
		default:
			break;
		}
	}
}
