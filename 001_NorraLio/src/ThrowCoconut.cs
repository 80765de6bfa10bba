/*
 * State that throws the held object: Start finds the HolderInstance under the agent, the
 * animation's mid event releases it, and the complete event ends the state.
 */
using UnityEngine;

public class ThrowCoconut : State {

    private int mAnimationState = Animator.StringToHash("ThrowCoconut");
    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }

    private HolderInstance mHolderInstance;

    //public override startstate
    public override void Start() {
        base.Start();
        InstantiateHolder();
        mHolderInstance = CrowdAIInstance.Agent.gameObject.GetComponentInChildren<HolderInstance>();
    }



    public override void AnimationStateInBetweenEvent() {
        // Turning off kinematic and clearing the parent lets gravity and collisions move the
        // object instead of the hand bone.
        mHolderInstance.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        mHolderInstance.gameObject.transform.parent = null;
    }


    public override void AnimationStateCompleteEvent(){
        OnCompleted();
    }

    //public override animation complete
    public override void OnCompleted() {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
