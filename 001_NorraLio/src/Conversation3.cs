/*
 * Plays the fixed Conversation3 animation and turns the agent toward this object's first child,
 * which must exist. With no timer here, the end of this state is left to the base State.
 */
using UnityEngine;

public class Conversation3 : State {
    Transform mLookAt;
    int mAnimationState = Animator.StringToHash("Conversation3");
    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
        mLookAt = transform.GetChild(0);
        CrowdAIInstance.Agent.transform.LookAt (mLookAt);
    }
    public override void OnCompleted ()
    {
        base.OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
