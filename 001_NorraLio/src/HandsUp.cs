/*
 * Holds the HandsUp animation for _Time seconds, 5 by default. Update adds deltaTime only while
 * the crowd member is alive. On the first frame the total exceeds _Time, it zeroes the count and
 * calls OnCompleted. A negative _Time keeps the hands up until the state ends some other way.
 */
using UnityEngine;

public class HandsUp : State {
    [SerializeField]
    float _Time = 5.0f ; // if _Time is -1 then it will wait to idenfinitily.
    
    float mTime;
    int mAnimationState = Animator.StringToHash("HandsUp");

    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState=value;
        }
    }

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
        base.OnCompleted ();
    }

    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
