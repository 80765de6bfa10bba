/*
 * Puts down whatever HolderInstance sits under the agent's GameObject. The object is detached to
 * the scene root, placed at _Target's position and rotation, and its animation is stopped on the
 * agent. The state completes inside Start whether or not an object was found.
 */
using UnityEngine;

public class ObjectPutting : State
{
    [SerializeField]
    Transform _Target;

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

        var mobileInstance = CrowdAIInstance.Agent.gameObject.GetComponentInChildren<HolderInstance>();

        if (mobileInstance != null)
        {
            // Detaching first keeps the object where it is put instead of letting it move with the
            // agent.
            mobileInstance.gameObject.transform.parent = null;
            mobileInstance.gameObject.transform.position = _Target.position;
            mobileInstance.gameObject.transform.rotation = _Target.rotation;
            mobileInstance.StopAnimation(CrowdAIInstance.CrowdAnimator);
        }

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
