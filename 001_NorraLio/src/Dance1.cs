/*
 * Plays the Dance1 animation with the agent turned toward this object's first child. With the
 * default _Time of -1 it dances with no time limit. With _Time at zero or more, Update calls
 * OnCompleted once that many seconds have passed, counting only while the crowd member is alive.
 */
using UnityEngine;

public class Dance1 : State {
    [SerializeField]
    float _Time = -1;

    Transform mLookAt;
    float mTime;
    int mAnimationState = Animator.StringToHash("Dance1");

    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }

    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
        mLookAt = transform.GetChild(0);
        CrowdAIInstance.Agent.transform.LookAt (mLookAt);
    }
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        if (_Time >= 0) {
            
            mTime += Time.deltaTime;
            
            // The test is strict greater-than, so a _Time of 0 completes on the first live frame
            // with a nonzero deltaTime.
            if(mTime>_Time){
                
                mTime = 0.0f;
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
