/*
 * Holds a hostage at gunpoint for _Time seconds, then shoots. The timer runs as in the other timed
 * states. Before the base call, OnCompleted damages the CrowdAI under _Target with the crowd
 * member's Damage value and gives the HolderInstance transform as the shot's source.
 */
using UnityEngine;

public class HoldingHostageGun : State {
    [SerializeField]    float _Time = 5.0f; // if _Time is -1 then it will wait to idenfinitily.
    [SerializeField]    Transform _Target;

    float mTime;
    int mAnimationState = Animator.StringToHash("HoldingHostageGun");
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

        // With no _Target, or no CrowdAI under it, completion just passes to the base. When a
        // CrowdAI is found, a HolderInstance must exist under the crowd member.
        if (_Target != null) {

            CrowdAI a = _Target.GetComponentInChildren<CrowdAI> ();
            HolderInstance b = CrowdAIInstance.GetComponentInChildren<HolderInstance> ();

            if (a != null) {
                a.ReceivedGunFier (false,false,CrowdAIInstance.Damage,b.transform);
            }
        }

        base.OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
