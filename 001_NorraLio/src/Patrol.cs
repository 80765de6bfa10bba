/*
 * Moves a crowd agent through the waypoints of the WayPointsManager under this state, reusing
 * Movement's walk or run setup. Each frame the agent is sent to the current waypoint. Once it has
 * arrived and stopped, it plays Idle once, waits for that waypoint's WaitTime, then triggers its
 * movement animation and moves on. Past the last waypoint the serialized Type decides whether to
 * stop and complete, reverse the list, or restart from the first waypoint.
 */
using UnityEngine;

public class Patrol : Movement
{
    enum Type {Stopping, ReverseTravelling, LoopFromFirst}

    [SerializeField]
    Type _Type;

    WayPointsManager mWayPointManager;

    int mWayPointIndex;

    /// <summary>
    /// Seconds spent stopped at the current waypoint; it only grows on frames where the arrival
    /// check passes.
    /// </summary>
    float mPatrolTimer;

    bool mIdleOnce;

    public override void Start()
    {
        base.Start();
        InstantiateHolder();
        mWayPointManager = GetComponentInChildren<WayPointsManager>();
        mIdleOnce = false;
    }

    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead)
            return;

        var position = mWayPointManager.GetInstance(mWayPointIndex).transform.position;

        CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(position);

        var distance = Vector3.Distance(CrowdAIInstance.gameObject.transform.position, position);
        // Arrival needs both the path distance and the straight-line distance to be within
        // stopping distance.
        if (!CrowdAIInstance.Agent.pathPending && CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance
            && distance <= (CrowdAIInstance.Agent.stoppingDistance))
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

        if (!mIdleOnce)
        {
            CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("Idle"));
            mIdleOnce = true;
        }
    }

    void PerformWayPointOperations()
    {
        // Advancing also needs mIdleOnce, so the Idle trigger must have fired at this waypoint
        // first. With a WaitTime of 2, the agent stands for about 2 seconds of stopped frames
        // before the index moves on.
        if (mPatrolTimer >= mWayPointManager.GetInstance(mWayPointIndex).WaitTime && mIdleOnce)
        {
            if (mWayPointIndex < mWayPointManager.WayPoints.Count - 1)
            {
                CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);
                mPatrolTimer = 0f;
                mWayPointIndex ++;
            }
            else
            {
                RoundComplted();
            }
            mIdleOnce = false;
        }

        // The destination is refreshed to the possibly new index right away rather than on the
        // next Update.
        var position = mWayPointManager.GetInstance(mWayPointIndex).transform.position;
        CrowdAIInstance.Agent.SetDestination(position);
    }

    void RoundComplted()
    {
        SetType(_Type);
    }

    void SetType(Type type_)
    {
        // Stopping completes the state, and the index stays on the last waypoint.
        if (_Type == Type.Stopping)
        {
            OnCompleted();
        }

        if(_Type == Type.ReverseTravelling)
        {
            mWayPointIndex = 0;
            mWayPointManager.Reverse();          
        }

        if (_Type == Type.LoopFromFirst)
        {
            mWayPointIndex = 0;
            CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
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
