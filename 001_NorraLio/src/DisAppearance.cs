/*
 * Shows the crowd member and later hides it again. Start reactivates the CrowdAI GameObject. Once
 * _Time seconds pass while it is alive, Update hides it through DisAppear. OnCompleted also hides
 * it before the base call, and a negative _Time keeps it visible until the state is completed from
 * elsewhere.
 */
using UnityEngine;

public class DisAppearance : State {
    [SerializeField]
    float _Time = 5.0f ; // if _Time is -1 then it will wait to idenfinitily.
    
    float mTime;
    int mAnimationState = Animator.StringToHash("Idle");
    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }
    public override void Awake ()
    {
        base.Awake ();
    }
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
        CrowdAIInstance.gameObject.SetActive (true);
    }
    public override void Update ()
    {
        base.Update ();


        if(CrowdAIInstance.IsDead)
            return;

        if (_Time >= 0 && !CrowdAIInstance.IsDead) {
            
            mTime += Time.deltaTime;
            
            if(mTime>_Time){
                
                mTime = 0.0f;
                
                // This timer path only hides the object; it does not call OnCompleted.
                DisAppear();
            }
        }
    }
    void DisAppear(){
        CrowdAIInstance.gameObject.SetActive (false);
    }
    public override void OnCompleted ()
    {
        CrowdAIInstance.gameObject.SetActive (false);
        base.OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
