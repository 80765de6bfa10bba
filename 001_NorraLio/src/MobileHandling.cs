/*
 * Walks a crowd agent to another crowd agent and hands over the held object. Start finds the
 * target's CrowdAI and reuses a HolderInstance already under the agent, creating one only if none
 * exists. Update sends the agent toward the target every frame until it has arrived and stopped.
 * OnCompleted moves the held object onto the target's bone, switches the holder animation from
 * giver to receiver, raises ObjectTaken, and completes the target's current state before this
 * one's.
 */
using UnityEngine;

public class MobileHandling : Movement
{
    [SerializeField]
    public GameObject _Target;

    Transform mTargetTransform;
    GameObject mHolderGo;

    public override void Start()
    {
        base.Start();
        mTargetTransform = _Target.GetComponentInChildren<CrowdAI>().transform;

        // Checking whether already mobile or not
        var mobileInstance = CrowdAIInstance.transform.GetComponentInChildren<HolderInstance>();

        if (mobileInstance != null)
        {
            mHolderGo = mobileInstance.gameObject;
        }
        else
        {
            mHolderGo = InstantiateHolder();
        }
    }

    public override void Update()
    {
        base.Update();
        if (CrowdAIInstance.IsDead)
            return;

        var position = mTargetTransform.position;

        // Faces the next path corner rather than the target itself.
        CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(position);

        var distance = Vector3.Distance(CrowdAIInstance.gameObject.transform.position, position);
        // Arrival needs both the remaining path distance and the straight-line distance to be
        // within stopping distance.
        if (!CrowdAIInstance.Agent.pathPending && CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance
            && distance <= CrowdAIInstance.Agent.stoppingDistance)
        {
            // The int cast truncates, so any squared speed under 1, that is any speed under 1 unit
            // per second, counts as stopped.
            if (!CrowdAIInstance.Agent.hasPath || (int) CrowdAIInstance.Agent.velocity.sqrMagnitude == 0)
            {
                OnCompleted();
            }
        }
    }

    public override void OnCompleted()
    {
        var bone = mTargetTransform.GetComponent<CrowdAI>().CurrentAIState.GetBone(_Holder.boneType);
        // The local pose is saved before reparenting and written back afterwards, so the object
        // keeps the same offset relative to its new bone.
        var localPosition = mHolderGo.transform.localPosition;
        var localRotation = mHolderGo.transform.localRotation;

        mHolderGo.transform.parent = bone.transform;
        mHolderGo.transform.localPosition = localPosition;
        mHolderGo.transform.localRotation = localRotation;

        var holderInstance = mHolderGo.GetComponent<HolderInstance>();
        holderInstance.StartAnimation(mTargetTransform.GetComponent<CrowdAI>().CrowdAnimator);
        holderInstance.StopAnimation(CrowdAIInstance.CrowdAnimator);

        MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.ObjectTaken, CrowdAIInstance.gameObject.transform.parent.gameObject);
        mTargetTransform.GetComponent<CrowdAI>().CurrentAIState.OnCompleted();
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }
}
