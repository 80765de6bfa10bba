/*
 * Sends a guard to a slot on a ring around a boss. Start swaps _Boss for its CrowdAI child's
 * transform and adds this object to that boss's BossManager, creating the manager if it is
 * missing. StartMoving works out the slot position, and while the guard is alive Update steers
 * toward it and calls OnCompleted on arrival.
 */
using UnityEngine;

public class CoverBoss : Movement {
    [SerializeField]    private Transform _Boss;

    /// <summary>
    /// Target slot; it holds Vector3.zero until StartMoving sets it.
    /// </summary>
    Vector3 mDirection;

    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();

        _Boss = _Boss.GetComponentInChildren<CrowdAI> ().transform;

        BossManager bossManager;

        if (_Boss.gameObject.GetComponent<BossManager> () == null) {
            bossManager = _Boss.gameObject.AddComponent<BossManager>();
        } else {
            bossManager = _Boss.gameObject.GetComponent<BossManager>();
        }
        bossManager.gos.Add (this.gameObject);

        CrowdAIInstance.Agent.SetDestination (mDirection);
    }

    public void StartMoving(int counter_,int totalGuys_){

        // totalGuys_ must be positive. Example: 4 guys are spread π/2 apart; counter_ 1 gives
        // angle π/2 and offset (0, 0, 1), so the slot is one unit along +z from the boss.
        float angle = (2 * Mathf.PI) / totalGuys_ ;
        angle   *= counter_ ;
        
        float radius = 1 ;
        
        Vector3 offset = new Vector3 (Mathf.Cos (angle), 0f, Mathf.Sin (angle)) * radius;

        mDirection = _Boss.transform.position+offset;

        // Leaves a small black cube at the slot as a visible marker.
        GameObject temp_ = GameObject.CreatePrimitive (PrimitiveType.Cube);
        temp_.transform.position = mDirection;
        temp_.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        temp_.GetComponent<Renderer> ().material.color = Color.black;
    }

    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        Debug.DrawRay (_Boss.transform.position, mDirection, Color.green);

        CrowdAIInstance.gameObject.transform.LookAt (CrowdAIInstance.Agent.steeringTarget);

        CrowdAIInstance.Agent.SetDestination (mDirection);

        float distance = Vector3.Distance (CrowdAIInstance.gameObject.transform.position, mDirection);

        if (!CrowdAIInstance.Agent.pathPending )
        {
            // Arrival needs both the path's remaining distance and the straight-line distance to
            // be within stoppingDistance, so a path that ends short of the slot does not count.
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance && distance <= CrowdAIInstance.Agent.stoppingDistance)
            {
                if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f){
                    
                    OnCompleted();
                }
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
