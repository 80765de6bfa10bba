/*
 * Exposes the Death animator hash as a read-only AnimationState and otherwise passes start and
 * mission events to the base State.
 */
using UnityEngine;

public class Death : State {

    public override int AnimationState{
        get{return Animator.StringToHash("Death");}
    }
    
    public override void Start ()
    {
        base.Start ();
    }
    void OnComplete(){
        OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
