/*
 * Walks a crowd agent through ShootWaypoint children and fires a gun burst at each stop. The
 * target defaults to the hero. Update steers to the current waypoint and, once the agent has
 * stopped, WaitAtWayPoint faces the target and triggers GunAttack for that waypoint's
 * TotalGunShoots. AnimationStateCompleteEvent counts finished shots and advances when the burst is
 * done, while a waypoint with no shots is passed straight away. After the last waypoint, Type
 * stops, reverses or loops the route.
 */
using System.Collections.Generic;
using UnityEngine;

public class PatrolWalkShoot : State
{
    public enum Type { Stopping, ReverseTravelling, LoopFromFirst }

    [SerializeField]
    Type _Type;

    [SerializeField]
    GameObject _Target;

    int mWayPointIndex;

    bool mOnce;

    bool mOnCompleted;

    List<ShootWaypoint> mShootWayPoints = new List<ShootWaypoint>();

    public override int AnimationState
    {
        get
        {
            return Animator.StringToHash("Walk");
        }
    }

    public override void Start()
    {
        if (_Target == null)
        {
            _Target = FindObjectOfType<HeroScript>().gameObject;
        }

        base.Start();
        InstantiateHolder();
        // Every child of this state's transform is read as a waypoint, in sibling order.
        for (int cnt = 0; cnt < transform.childCount; cnt ++)
        {
            mShootWayPoints.Add(transform.GetChild(cnt).GetComponent<ShootWaypoint>());
        }

        mOnce = false;
        mOnCompleted = false;
    }

    /// <summary>
    /// Left empty without calling base, so the base enable and disable handling does not run for
    /// this state.
    /// </summary>
    public override void OnEnable()
    {
    }

    public override void OnDisable()
    {
    }

    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead)
            return;

        var position = mShootWayPoints[mWayPointIndex].transform.position;

        CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(position);

        if (!CrowdAIInstance.Agent.pathPending && CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance)
        {
            if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
            {
                WaitAtWayPoint();
            }
        }
    }

    void WaitAtWayPoint()
    {
        // Faces the target on every stopped frame, not only when the burst starts.
        CrowdAIInstance.gameObject.transform.LookAt(_Target.transform);

        if (!mOnce)
        {
            mOnce = true;

            if (mWayPointIndex < mShootWayPoints.Count)
            {
                // Replaces the default of 3 with this waypoint's shot count.
                mTotalShoots = mShootWayPoints[mWayPointIndex].TotalGunShoots;

                if (mTotalShoots > 0)
                {
                    CrowdAIInstance.gameObject.transform.LookAt(_Target.transform);
                    CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("GunAttack"));
                }
                else
                {
                    PerformWayPointOperations();
                }
            }
        }
    }

    void PerformWayPointOperations()
    {
        CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);
        if (mWayPointIndex < mShootWayPoints.Count - 1)
        {
            mWayPointIndex++;
        }
        else
        {
            RoundComplted();
        }
        mOnce = false;

        var position = mShootWayPoints[mWayPointIndex].transform.position;
        CrowdAIInstance.Agent.SetDestination(position);
    }

    void RoundComplted()
    {
        SetType(_Type);
    }

    void SetType(Type type_)
    {
        if (_Type == Type.Stopping)
        {
            OnCompleted();
        }

        if (_Type == Type.ReverseTravelling)
        {
            mWayPointIndex = 0;
            // List.Reverse works in place, so index 0 becomes the former last waypoint, where the
            // agent already stands. With A, B, C the list becomes C, B, A, and C's action runs
            // again next.
            mShootWayPoints.Reverse();
        }

        if (_Type == Type.LoopFromFirst)
        {
            // Restarts at the first waypoint that has shots; if none has any, the index stays on
            // the last waypoint.
            foreach(var waypoint in mShootWayPoints)
            {
                if(waypoint.TotalGunShoots > 0)
                {
                    mWayPointIndex = mShootWayPoints.IndexOf(waypoint);
                    break;
                }
            }
        }
    }

    int mNumberOfTimes;
    int mTotalShoots = 3;
    public override void AnimationStateCompleteEvent()
    {
        // Once the state has completed, further completion events are ignored.
        if (mOnCompleted)
            return;

        mNumberOfTimes++;
        // With mTotalShoots at 3, the third call resets the count and moves on.
        if (mNumberOfTimes >= mTotalShoots)
        {
            mNumberOfTimes = 0;
            PerformWayPointOperations();
        }
    }

    public override void OnCompleted()
    {
        mOnCompleted = true;
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }
}
