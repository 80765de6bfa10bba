/*
 * Walking state that sends the character to a random waypoint from the WayPointsManager beneath it
 * and ends the mission on arrival.
 */
using UnityEngine;

public class WalkAway : State {

    public override int AnimationState {
        get {
            return Animator.StringToHash("Walk");
        }
    }

    private Transform mDestination;

    MissionManager mMissionManagerRef;
    //public override startstate
    public override void Start() {
        base.Start();
        InstantiateHolder();
        // The destination is chosen once here and does not change while walking.
        mDestination = transform.GetComponentInChildren<WayPointsManager>().GetRandomInstance().transform;
    }

    public MissionManager MissionManagerRef {
        get {
            // Found in the scene on first use and cached; the setter can supply it instead.
            if(mMissionManagerRef == null)
                 mMissionManagerRef = FindObjectOfType<MissionManager>();

            return mMissionManagerRef; }
        set { mMissionManagerRef = value; }
    }


    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead) return;

        CrowdAIInstance.Agent.speed = Speed;
        var destination = mDestination.position;

    CrowdAIInstance.gameObject.transform.LookAt (CrowdAIInstance.Agent.steeringTarget);
        CrowdAIInstance.Agent.SetDestination(destination);

        // Arrival needs a computed path, remaining distance within stopping distance, and either
        // no path or a stopped agent.
        if (!CrowdAIInstance.Agent.pathPending)
            if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance)
                if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f)
                {
                    OnCompleted();
                }
    }

    //public override animation complete
    public override void OnCompleted() {
        // GameOver is set before the event fires, so listeners that read it already see true.
        MissionManagerRef.GameOver = true;
        MissionManager.OnGameOverEvent.Invoke();
                MissionManagerRef.MissionOver();
                base.OnCompleted();
	}

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
