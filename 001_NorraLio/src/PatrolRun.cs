/*
 * Runs a waypoint patrol, taking waypoints from the WayPointsManager under this state and Speed
 * from Movement. Arrival is judged by path distance alone. The agent then plays Idle once, waits
 * for the waypoint's WaitTime, and triggers its movement animation before stepping to the next
 * index. After the last waypoint, the Type setting stops, reverses or restarts the route, and Idle
 * is triggered again.
 */
using UnityEngine;

public class PatrolRun : Movement
{
    enum Type { Stopping, ReverseTravelling, LoopFromFirst }

    [SerializeField]
    Type _Type;

    WayPointsManager mWayPointManager;

    int mWayPointIndex;

    float mPatrolTimer;

    /// <summary>
    /// Guards the Idle trigger so it fires once per waypoint stop.
    /// </summary>
    bool mOnce;

    public override void Start()
    {
        base.Start();
        InstantiateHolder();
        mWayPointManager = GetComponentInChildren<WayPointsManager>();
        mOnce = false;
    }

    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead)
            return;

        var position = mWayPointManager.GetInstance(mWayPointIndex).transform.position;

        CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(position);

        // There is no straight-line distance check here, so reaching stopping distance along the
        // path is enough.
        if (!CrowdAIInstance.Agent.pathPending && CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance)
        {
            if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
            {
                WaitAtWayPoint();

                PerformWayPointOperations();
            }
        }
    }

    void WaitAtWayPoint()
    {
        mPatrolTimer += Time.deltaTime;
        if(!mOnce)
        {
            mOnce = true;
            CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("Idle"));
        }
    }

    void PerformWayPointOperations()
    {
        if (mPatrolTimer >= mWayPointManager.GetInstance(mWayPointIndex).WaitTime)
        {
            // The movement trigger fires before the index check, so it is also set at the last
            // waypoint, where RoundComplted then sets Idle in the same frame.
            CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);
            if (mWayPointIndex < mWayPointManager.WayPoints.Count - 1)
            {
                mPatrolTimer = 0f;
                mWayPointIndex++;
            }
            else
            {
                RoundComplted();
            }
            // Clearing mOnce lets the Idle trigger fire again at the next waypoint.
            mOnce = false;
        }

        var position = mWayPointManager.GetInstance(mWayPointIndex).transform.position;
        CrowdAIInstance.Agent.SetDestination(position);
    }

    void RoundComplted()
    {
        SetType(_Type);
        CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("Idle"));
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
            mWayPointManager.Reverse();
        }

        if (_Type == Type.LoopFromFirst)
        {
            mWayPointIndex = 0;
        }
    }

    public override void OnCompleted()
    {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }
}
