/*
 * Instant state that moves the held object from another character to this one: Start spawns the
 * holder and completes at once, and OnCompleted performs the transfer.
 */
using UnityEngine;

public class TakeObjectFromSomeone : State {

    [SerializeField]
    private Transform _Target;

    private  Transform mTargetTransform;

    public override int AnimationState {
        get {
            return Animator.StringToHash("Idle");
        }
    }

    private GameObject mHolderGo;

    //public override startstate
    public override void Start() {
        base.Start();
        InstantiateHolder();
        OnCompleted();
    }
    //public override animation complete
    public override void OnCompleted() {

        var crowdAI = _Target.GetComponentInChildren<CrowdAI>();
        State newState_ = crowdAI.CurrentAIState;
        // Both bones are looked up by the other state's holder bone type, so the object lands on
        // the matching bone of this character.
        var Srcbone = GetBone(newState_._Holder.boneType);
        var destBone = newState_.GetBone(newState_._Holder.boneType);
        var tempHolderInstance = destBone.gameObject.GetComponentInChildren<HolderInstance>();
        mHolderGo = destBone.gameObject.GetComponentInChildren<HolderInstance>().gameObject;
        // Local position and rotation are saved and restored across the reparent so the object
        // keeps the same offset from its new bone.
        var tempPos = mHolderGo.transform.localPosition;
        var tempRot = mHolderGo.transform.localRotation;
        mHolderGo.gameObject.transform.parent = Srcbone.transform;
        mHolderGo.transform.localPosition = tempPos;
        mHolderGo.transform.localRotation = tempRot;
        tempHolderInstance.StartAnimation(CrowdAIInstance.CrowdAnimator);
        tempHolderInstance.StopAnimation(crowdAI.CrowdAnimator);
		MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.ObjectTaken, CrowdAIInstance.gameObject.transform.parent.gameObject);
        // The other character's state is completed before this one, after ObjectTaken has been
        // announced.
        newState_.OnCompleted();
        base.OnCompleted();

    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
