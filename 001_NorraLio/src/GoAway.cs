/*
 * Walks the crowd member to a randomly chosen exit and reports arrival to the MissionManager.
 * Start picks one child of this object as the destination. While the crowd member is alive, Update
 * re-targets the agent there and faces its next steering point. On arrival OnCompleted passes the
 * CrowdAI's parent object to ReachedTheDestination before the base call.
 */
using UnityEngine;

public class GoAway : Movement {
    Transform    mDestination;
    MissionManager mMissionManagerRef;
    public MissionManager MissionManagerRef {
        get {
            // Looked up once with FindObjectOfType, then cached.
            if(mMissionManagerRef==null){
                mMissionManagerRef = FindObjectOfType<MissionManager>();
            }
            return mMissionManagerRef;
        }
        set {
            mMissionManagerRef = value;
        }
    }

    // Use this for initialization
    public override void Start ()
    {
        base.Start ();
     

        InstantiateHolder ();
       
        // Integer Random.Range excludes the upper bound, so with 3 children n is 0, 1 or 2; at
        // least one child is required.
        int n = Random.Range (0,transform.childCount);
        mDestination = transform.GetChild (n);

       
    }
    
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();
    
        if(CrowdAIInstance.IsDead)
            return;

        Vector3 m  =mDestination.position;

        CrowdAIInstance.gameObject.transform.LookAt (CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(m);

        float distance = Vector3.Distance (CrowdAIInstance.gameObject.transform.position, m);

        if (!CrowdAIInstance.Agent.pathPending )
        {
            // Arrival needs the path and straight-line distances both within stoppingDistance, and
            // then either no path or a stopped agent.
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance && distance <= CrowdAIInstance.Agent.stoppingDistance)
            {
                if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
                    OnCompleted();
            }
        }
    }

    public override void OnCompleted ()
    {
        MissionManagerRef.ReachedTheDestination (CrowdAIInstance.transform.parent.gameObject);
        base.OnCompleted ();
    }

    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
