/*
 * Moves a pigeon through the child transforms of _wayPoint. A flight starts on the play-button
 * event when neither isReachedLocation nor isBulletFire is set, or on a BulletFired mission event
 * when isBulletFire is set. Wait pauses for delay, then sets speed, target, fly animation and
 * sound. Update moves toward the target and advances on arrival; after the last point, _Type
 * decides the ending. An idle sound coroutine re-launches itself until the first flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PigeonAI : MonoBehaviour 
{
    /// <summary>
    /// Chooses what happens after the last waypoint is reached.
    /// </summary>
    enum Type
    {
        Stopping,
        ReverseTravelling,
        LoopFromFirst,
    }

    [SerializeField]
    private Transform target;

    [SerializeField]
    private GameObject _wayPoint;

    private List<Transform> mWayPoints;

    [SerializeField]
    private bool isHide = true;

    /// <summary>
    /// Index into mWayPoints of the current target; it starts at 0.
    /// </summary>
    int pointNo;

    [SerializeField]
    private float delay;

    [SerializeField]
    private bool isBulletFire;

    private bool isFly;

    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private float rotateSpeed;

    private float speed;

    [SerializeField]
    private bool isReachedLocation;

    [SerializeField]
    private Type _Type;

    [SerializeField]
    private Animator anim;

    ThreeDSoundHandler mThreeSoundHandler;

    bool mPlayBird3DSound = true;

	void Awake()
	{
		mThreeSoundHandler = GetComponent<ThreeDSoundHandler> ();
        anim.SetFloat("PigeonCycleOffset", UnityEngine.Random.Range(0.0f, 1.0f));
	}

    System.Collections.IEnumerator PlayBirdIdleSound()
    {
        // Range(0,100) returns an integer from 0 to 99, so 81–99 pass, which is a 19% chance each
        // cycle.
        if(UnityEngine.Random.Range(0,100) > 80)
        {
            mThreeSoundHandler.SetClip(SoundManager.THREEDSOUND.PIEGON_IDLE);
            mThreeSoundHandler.PlaySound(false, 0.05f);
        }

        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(2.0f,4.0f));

        // The flag is checked after the 2–4 second wait, so a flight that starts during the wait
        // ends the chain.
        if (!mPlayBird3DSound)
            yield break;
        StartCoroutine(PlayBirdIdleSound());
        
    }

    void Start () 
    {
        mWayPoints = new List<Transform>();

        for (int i = 0; i < _wayPoint.transform.childCount; i++)
        {
            mWayPoints.Add(_wayPoint.transform.GetChild(i));
        }

        // _wayPoint needs at least one child, or indexing fails here.
        target = mWayPoints[pointNo];
        speed = 0.0f;

        mPlayBird3DSound = true;
        StartCoroutine(PlayBirdIdleSound());
	}

    public void OnEnable()
    {
        MissionManager.OnMissionEvent += MissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent += OnPlayButtonEventReceiver;
    }

    public void OnDisable()
    {
        MissionManager.OnMissionEvent -= MissionEventReceiver;
        UiMissionDetail.OnPlayButtonClickedEvent -= OnPlayButtonEventReceiver;
    }

    void OnPlayButtonEventReceiver()
    {
        if(!isReachedLocation && !isBulletFire)
        {
            isFly = true;
            StartCoroutine(Wait());
        }
    }

    void ReachedLocation()
    {
        isFly = true;
        StartCoroutine(Wait());
    }

    void MissionEventReceiver(MissionManager.MissionEvent missionEvent_, GameObject go_)
    {
        switch (missionEvent_)
        {
            case MissionManager.MissionEvent.BulletFired:
                if (isBulletFire)
                {
                    isFly = true;
                    StartCoroutine(Wait());
                }
                break;
            case MissionManager.MissionEvent.SomeoneGotKilled:
                if (isBulletFire)
                {
                }
                break;
        }
    }

    IEnumerator Wait()
    {
        // isFly is cleared before the first yield, so Update stops moving the pigeon during the
        // delay, and the arrival branch does not start Wait again on the next frame. If isFly is
        // already false, nothing happens.
        if (isFly)
        {
            isFly = false;
            anim.SetBool("IsFly", false);
            speed = 0.0f;
            yield return new WaitForSeconds(delay);
            speed = moveSpeed;

            // The target is re-read because pointNo may have advanced, or the list may have been
            // reversed.
            target = mWayPoints[pointNo];
            anim.SetBool("IsFly", true);
            // Stops the idle-sound loop at its next check.
            mPlayBird3DSound = false;
			mThreeSoundHandler.SetClip (SoundManager.THREEDSOUND.PIEGON_FLY);
			mThreeSoundHandler.PlaySound (false, 0.2f);
            isFly = true;
        }
    }
	
	void Update () 
    {
        if (isFly)
        {

            transform.position = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime * speed);
            RotateTowards(transform, target.transform);

            // Arrival uses a 0.1 tolerance. The reached waypoint's WayPoint.WaitTime becomes the
            // pause before leaving it. With 3 points, indexes 0 and 1 advance, and index 2 goes to
            // SetType.
            if (Vector3.Distance(transform.position, target.position) <= 0.1f)
            {
                delay = mWayPoints[pointNo].GetComponent<WayPoint>().WaitTime;
                if (pointNo < mWayPoints.Count - 1)
                {
                    pointNo++;
                    StartCoroutine(Wait());
                }
                else
                {
                    SetType(_Type);
                }
            }
        }
    }

    public virtual void RotateTowards(Transform goTransform_, Transform target_)
    {
        if (target_ != null)
        {
            Vector3 targetPosition = (target_.position - goTransform_.position).normalized;
            // A zero direction is skipped, because LookRotation cannot build a rotation from it.
            if (targetPosition != new Vector3(0.0f, 0.0f, 0.0f))
            {
                Quaternion lookRotation = Quaternion.LookRotation(targetPosition);
                // Slerp by deltaTime times rotateSpeed turns gradually instead of snapping.
                goTransform_.rotation = Quaternion.Slerp(goTransform_.rotation, lookRotation, Time.deltaTime * rotateSpeed);
            }
        }
    }

    /// <summary>
    /// Branches on the _Type field. Stopping halts the pigeon and, if isHide is set, deactivates
    /// it, which also runs OnDisable and unsubscribes the events.
    /// </summary>
    void SetType(Type type_)
    {
        if (_Type == Type.Stopping)
        {
            isFly = false;
            anim.SetBool("IsFly", false);

            if (isHide)
            {
                gameObject.SetActive(false);
            }
        }

        if (_Type == Type.ReverseTravelling)
        {
            pointNo = 0;
            // Reverse reorders the list in place. A, B, C becomes C, B, A, so index 0 is the point
            // just reached; the next Update arrives at once and moves on to B.
            mWayPoints.Reverse();

            StartCoroutine(Wait());
        }

        // Restarts at index 0, so the pigeon flies straight from the last point to the first.
        if (_Type == Type.LoopFromFirst)
        {
            pointNo = 0;

            StartCoroutine(Wait());
        }
    }
}
