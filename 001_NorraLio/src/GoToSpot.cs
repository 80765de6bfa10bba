/*
 * Walks the crowd member to this object's first child, which must exist. While the crowd member is
 * alive, Update re-sends the child's current position, so a moving target is followed, and turns
 * the body toward the agent's next steering point. On arrival it calls OnCompleted.
 */
using UnityEngine;

public class GoToSpot : Movement {
    Transform   mTarget;
    // Use this for initialization
    public override void Start ()
    {
        base.Start ();
     
        InstantiateHolder ();
        mTarget = transform.GetChild (0);
    }
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        Vector3 m = mTarget.position;
      
        CrowdAIInstance.gameObject.transform.LookAt (CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination (m);

        // Arrival also checks this straight-line distance, so a path that ends short of the target
        // does not count as arriving.
        float distance = Vector3.Distance (CrowdAIInstance.gameObject.transform.position, m);

        if (!CrowdAIInstance.Agent.pathPending )
        {
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance && distance <= CrowdAIInstance.Agent.stoppingDistance)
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
