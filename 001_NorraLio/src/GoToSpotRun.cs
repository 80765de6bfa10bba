/*
 * Runs the crowd member to the inspector-set _TargetTransform using the Run animator hash. While
 * the crowd member is alive, Update re-sends the target's position and faces the agent's next
 * steering point.
 */
using UnityEngine;

public class GoToSpotRun : State
{
    [SerializeField]    Transform _TargetTransform;

    public override int AnimationState
    {
        get
        {
            return Animator.StringToHash("Run");
        }
    }
    // Use this for initialization
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
    }
    
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        Vector3 m = _TargetTransform.position;
        CrowdAIInstance.gameObject.transform.LookAt (CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination (m);

        if (!CrowdAIInstance.Agent.pathPending )
        {
            // Unlike the walking states, there is no straight-line distance check. Once the path
            // is computed and its remaining distance is within stoppingDistance, a pathless or
            // stopped agent completes, even if the path ended short of the target.
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance)
            {
                if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
                    OnCompleted();
            }
        }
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
