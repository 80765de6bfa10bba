/*
 * Holds a crowd agent in the Idle animation and turns it once on start to face this state's first
 * child transform, which must exist or GetChild(0) throws; completion and events are left to the
 * base State.
 */
using UnityEngine;

public class Idle : State
{
    int mAnimationState = Animator.StringToHash("Idle");
    public override int AnimationState
    {
        get
        {
            return mAnimationState;
        }
        set
        {
            mAnimationState = value;
        }
    }

    Transform mLookAt;

    public override void Start()
    {
        base.Start();
        InstantiateHolder();
        mLookAt = transform.GetChild(0);
        CrowdAIInstance.Agent.transform.LookAt(mLookAt);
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
