/*
 * Attaches _Object to one of the agent's bones and completes within Start. The bone's
 * LocalTransform supplies the local position and Euler rotation for the object's HolderType, and
 * the holder's animation is started on the agent's animator.
 */
using UnityEngine;

public class ObjectPicking : State
{
    [SerializeField]
    GameObject _Object;

    [SerializeField]
    public Bones.BoneType _BoneType;

    private int mAnimationState = Animator.StringToHash("Idle");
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

    public override void Start()
    {
        base.Start();
        InstantiateHolder();

        // With no object set, Start returns before OnCompleted, so the state does not complete
        // here.
        if (_Object == null)
            return;

        var bone = GetBone(_BoneType);
        var localTransform = bone.GetComponent<LocalTransform>().GetTransform(_Object.GetComponent<HolderInstance>().HolderType);

        _Object.transform.parent = bone.transform;
        _Object.transform.localPosition = localTransform.localPosition;
        // The localRotation value from LocalTransform is applied as Euler angles.
        _Object.transform.localEulerAngles = localTransform.localRotation;

        var holderInstance = _Object.GetComponent<HolderInstance>();
        holderInstance.StartAnimation(CrowdAIInstance.CrowdAnimator);

        OnCompleted();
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
