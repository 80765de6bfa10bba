/*
 * Drives a nav-mesh character along its ShootWaypoint children, stopping at each one to shoot at a
 * target before moving on. Update steers toward the current waypoint. On arrival, WaitAtWayPoint
 * turns the character to the target and triggers GunAttack once. The animation's complete event
 * fires a bullet and starts a two-second timer that triggers GunAttack again. OnBulletReached
 * counts hits and deals damage until the waypoint's count is met. PerformWayPointOperations then
 * advances the index or, after the last waypoint, applies the end-of-route Type.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class PetrolShoot : Movement {


    public enum Type { Stopping, ReverseTravelling, LoopFromFirst }

    [SerializeField]
    private Type _Type;

    [SerializeField]
    private Transform _Target;



    private int mWayPointIndex;

    private List<ShootWaypoint> mShootWayPoints = new List<ShootWaypoint>();

    /// <summary>
    /// Set on arrival so GunAttack is triggered only once per waypoint, even though the arrival
    /// check passes every frame; cleared when moving on.
    /// </summary>
    private bool mOnce;

    private int mNumberOfTimes;

    private Gun mGun;

    private int mTotalShoots = 3;

    //public override startstate
    public override void Start()
    {
        base.Start();
        InstantiateHolder();

        Vector3 temp_pos = Vector3.zero;

        for (int i = 0; i < transform.childCount; i++)
        {
            var shootWayPoint = transform.GetChild(i).GetComponent<ShootWaypoint>();
            // A child at the same position as the previous child is skipped, except at the world
            // origin: positions A, A, B give A, B, and children at Vector3.zero are always kept.
            if (shootWayPoint.transform.position != temp_pos && shootWayPoint.transform.position != Vector3.zero)
            {
                mShootWayPoints.Add(shootWayPoint);
            }
            else if (shootWayPoint.transform.position == Vector3.zero)
            {
                mShootWayPoints.Add(shootWayPoint);
            }

            temp_pos = shootWayPoint.transform.position;
        }

        mOnce = false;

        // With no target assigned the scene's HeroScript is shot at; otherwise the CrowdAI under
        // the assigned object becomes the target.
        if (_Target == null)
        {
            _Target = FindObjectOfType<HeroScript>().gameObject.transform;
        }
        else
            _Target = _Target.GetComponentInChildren<CrowdAI>().transform;

       
        mGun = CrowdAIInstance.Agent.gameObject.GetComponentInChildren<Gun>();

    }

    float delay = 2f;

    private bool startTimer;
    private float timer;

    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead) return;
        var destination = mShootWayPoints[mWayPointIndex].transform.position;
        // Faces the path's next corner every frame; on arrival WaitAtWayPoint runs later in the
        // same frame and turns the character to the target instead.
        CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(destination);

        // The straight-line distance must also be within stopping distance, so arrival means being
        // at the waypoint itself, not only at the end of the computed path.
        var tempDist = Vector3.Distance(CrowdAIInstance.gameObject.transform.position, destination);

        if (!CrowdAIInstance.Agent.pathPending)
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance && tempDist <= CrowdAIInstance.Agent.stoppingDistance)
                if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
                {
                    WaitAtWayPoint();
                }

        // Started by AnimationStateCompleteEvent; after delay seconds the next GunAttack plays,
        // and that animation again ends in a bullet and a new timer.
        if(startTimer)
        {
            timer += Time.deltaTime;
            if(timer>=delay)
            {
                Reset();
                if (!CrowdAIInstance.IsDead)
                    CrowdAIInstance.CrowdAnimator.SetTrigger("GunAttack");
            }
        }
    }

    void Reset()
    {
        startTimer = false;
        timer = 0;
    }

    private void LookAt(Transform source_, Transform target_)
    {
        Vector3 targetDir = (target_.position - source_.position);
        // Zeroes y so the look direction stays horizontal.
        targetDir.y = 0f;
        targetDir = targetDir.normalized;

        Quaternion lookRot = Quaternion.LookRotation(targetDir);
        source_.rotation = lookRot;
    }


    void WaitAtWayPoint()
    {
        LookAt(CrowdAIInstance.gameObject.transform, _Target);
        if (!mOnce)
        {
            mOnce = true;
            // A shoot count of zero or below skips shooting and moves the index on at once.
            if (mWayPointIndex < mShootWayPoints.Count)
            {
                mTotalShoots = mShootWayPoints[mWayPointIndex].TotalGunShoots;
                if (mTotalShoots > 0)
                {
                    LookAt(CrowdAIInstance.gameObject.transform, _Target);
                    CrowdAIInstance.CrowdAnimator.SetTrigger(Animator.StringToHash("GunAttack"));
                    MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.BulletFired, CrowdAIInstance.gameObject.transform.parent.gameObject);
                }
                else
            {
                Reset();
                PerformWayPointOperations();
            }

            }
        }
    }


    void PerformWayPointOperations()
    {
        if (mWayPointIndex < mShootWayPoints.Count - 1)
        {
            // The movement animation is triggered only when another waypoint follows; after the
            // last one the Type decides what happens.
            CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);
            mWayPointIndex++;
        }
        else
        {
            RoundComplted();
        }
        mOnce = false;

        var destination = mShootWayPoints[mWayPointIndex].transform.position;
        CrowdAIInstance.Agent.SetDestination(destination);
    }


    void RoundComplted()
    {
        SetType(_Type);
    }

    void SetType(Type type_)
    {
        if (_Type == Type.Stopping)
        {
            Reset();
            OnCompleted();
        }
        else if (_Type == Type.ReverseTravelling)
        {
            // Reversing puts the point just reached at index 0, so the next Update finds the agent
            // already there and runs WaitAtWayPoint at it again before walking back.
            mWayPointIndex = 0;
            mShootWayPoints.Reverse();
        }
        else if (_Type == Type.LoopFromFirst)
        {
            // The last item sets the index to 0 in its own pass, whatever the shoot counts, so for
            // a non-empty list the loop always ends at index 0.
            int index_ = 0;
            foreach (var item in mShootWayPoints)
            {
                if (item.TotalGunShoots > 0 || item.TotalGunShoots == -1)
                {
                    index_ = mShootWayPoints.IndexOf(item);
                    mWayPointIndex = index_;
                }
                index_ = mShootWayPoints.IndexOf(item);
                if (index_ == mShootWayPoints.Count - 1)
                {
                    mWayPointIndex = 0;
                }
            }

            CrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);

        }

    }


    public override void AnimationStateCompleteEvent()
    {
        if (CrowdAIInstance.IsDead) return;

        mGun.FireBullet(_Target.gameObject);

        if(!CrowdAIInstance.IsDead)
             startTimer = true;

    }
    public override void OnBulletReached()
    {
        if (CrowdAIInstance.IsDead) return;

        mNumberOfTimes++;

        var crowd = _Target.GetComponentInParent<CrowdAI>();
        var hero = _Target.GetComponentInParent<HeroScript>();
        if (crowd != null)
            crowd.ReceivedGunFier(false, false, CrowdAIInstance.Damage, CrowdAIInstance.Agent.transform);
        else
                hero.ReceivedGunFier(false,CrowdAIInstance.Damage);


        // With a count of 3, the third hit resets the counter and timer and sends the character to
        // the next waypoint.
        if (mNumberOfTimes >= mTotalShoots && mTotalShoots >= 0)
        {
            mNumberOfTimes = 0;
                Reset();
            PerformWayPointOperations();
        }
    }


    //public override animation complete
    public override void OnCompleted()
    {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
