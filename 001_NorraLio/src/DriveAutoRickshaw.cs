/*
 * Freezes the crowd member as a driver whose animation speed is set from outside. Start turns off
 * the nav agent and the capsule and sphere colliders and sets the animator speed to 0.
 * AutoRikshawDriveReceiver then copies any given speed into the animator, for example 1 for normal
 * playback or 0.5 for half speed.
 */
using UnityEngine;

public class DriveAutoRickshaw : State
{
    [SerializeField]
    float _Time = -1 ;

    float mTime;
    int mAnimationState = Animator.StringToHash("DriveAutoRickshaw");

    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState=value;
        }
    }

    // Use this for initialization
    [SerializeField]
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();
        
        CrowdAIInstance.Agent.enabled = false;
        CrowdAIInstance.GetComponentInChildren<CapsuleCollider> ().enabled = false;
        CrowdAIInstance.GetComponentInChildren<SphereCollider> ().enabled = false;
        CrowdAIInstance.CrowdAnimator.speed = 0;
    }
    
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        // Both icons are hidden on each frame while the crowd member is alive.
        CrowdAIInstance.HideMeleeIcon ();
        CrowdAIInstance.HideThrowableIcon ();

        if (_Time >= 0) {
            mTime += Time.deltaTime;
            if(mTime>_Time){
                mTime = 0.0f;
            }
        }
    }

    /// <summary>
    /// This override and EventOccured below are empty and skip the base calls, so completion and
    /// mission events have no effect on this state.
    /// </summary>
    public override void OnCompleted ()
    {
    }

    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
    }

    public void AutoRikshawDriveReceiver(float speed_){
        CrowdAIInstance.CrowdAnimator.speed = speed_;
    }
}
