/*
 * Walks a crowd agent along the waypoints of a WayPointsManager under this state. As a plain State
 * rather than a Movement, it chooses no Speed here, and its animation is always the Walk hash. On
 * each arrival the agent fires Idle once, accumulates time until the waypoint's WaitTime, then
 * triggers Walk and moves to the next index. The Type setting decides what happens after the last
 * waypoint: complete, reverse the waypoint order and start at index 0, or go back to index 0.
 */
using UnityEngine;

public class PatrolWalk : State
{
    public enum Type { Stopping, ReverseTravelling, LoopFromFirst }

    [SerializeField]
    Type _Type;

    WayPointsManager mWayPointManager;

    int mWayPointIndex;

    float mPatrolTimer;

    bool mOnce;

    /// <summary>
    /// Getter only, so the animation is fixed to Walk.
    /// </summary>
    public override int AnimationState
    {
        get
        {
            return Animator.StringToHash("Walk");
        }
    }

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

        // Arrival is judged by remaining path distance, without a straight-line check.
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
        if (!mOnce)
        {
            mOnce = true;
            CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("Idle"));
        }
    }

    void PerformWayPointOperations()
    {
        if (mPatrolTimer >= mWayPointManager.GetInstance(mWayPointIndex).WaitTime)
        {
            // Walk is triggered before the branch, so at the last waypoint RoundComplted overrides
            // it with Idle in the same frame.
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
            // Resetting mOnce lets the next stop fire Idle again.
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
