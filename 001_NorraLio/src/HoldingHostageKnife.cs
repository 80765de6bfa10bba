/*
 * Holds a hostage at knifepoint for _Time seconds, 5 by default, then attacks. Update counts
 * deltaTime while the crowd member is alive and calls OnCompleted once the total passes _Time; a
 * negative value means no limit. Before the base call, OnCompleted calls ReceivedKnifeAttack with
 * the crowd member's Damage on the CrowdAI under _Target.
 */
using UnityEngine;

public class HoldingHostageKnife : State {
    [SerializeField]    float _Time = 5.0f; // if _Time is -1 then it will wait to idenfinitily.
    [SerializeField]    Transform _Target;

    float mTime;
    int mAnimationState = Animator.StringToHash("HoldingHostageKnife");
    public override int AnimationState {
        get {return mAnimationState;}
        set {mAnimationState=value;}
    }


    // Use this for initialization
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
    }
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        if (_Time >= 0) {
            
            mTime += Time.deltaTime;
            
            if(mTime>_Time){
                
                mTime = 0.0f;
                OnCompleted();
            }
        }
    }

    public override void OnCompleted ()
    {
        
        // Without a _Target, or with no CrowdAI beneath it, no damage is dealt and the state still
        // completes.
        if (_Target != null) {
            
            CrowdAI a = _Target.GetComponentInChildren<CrowdAI> ();
            
            if (a != null) {
                a.ReceivedKnifeAttack (false,CrowdAIInstance.Damage);
            }
        }
        
        base.OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
