/*
 * Plays one of three conversation animations while the crowd member stands still facing a marker.
 * Start picks the animator hash from the inspector enum and turns the agent toward this object's
 * first child. Update then counts seconds and calls OnCompleted once _Time is passed; a negative
 * _Time means no time limit.
 */
using UnityEngine;

/// <summary>
/// This Conversatio Keeps the person just stad in that particualr postions. 
/// </summary>
public class Conversation : State 
{
    [SerializeField]    private ConversationType _ConversationType;
    [SerializeField]    private float _Time=5.0f; // if _Time is -1 then it will wait to idenfinitily.

    Transform mLookAt;
    float mTime;
    int mAnimationState = Animator.StringToHash("Conversation1");
    
    public override int AnimationState{
        get{return mAnimationState;}
        set{mAnimationState = value;}
    }
    public override void Start ()
    {
        // Any enum value outside the three falls back to Conversation1. The hash is set before
        // base.Start runs, so anything base.Start reads through AnimationState already sees the
        // chosen state.
        switch (_ConversationType)
        {
            case ConversationType.Conversation1:
                {
                    mAnimationState = Animator.StringToHash("Conversation1");
                }
                break;
            case ConversationType.Conversation2:
                {
                    mAnimationState = Animator.StringToHash("Conversation2");
                }
                break;
            case ConversationType.Conversation3:
                {
                    mAnimationState = Animator.StringToHash("Conversation3");
                }
                break;
            default:
                {
                    mAnimationState = Animator.StringToHash("Conversation1");
                }
                break;
        }
        base.Start ();
        InstantiateHolder ();

        // Needs at least one child transform; it is the point the agent turns to face.
        mLookAt = transform.GetChild(0);
        CrowdAIInstance.Agent.transform.LookAt (mLookAt);
    }
    
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        if (_Time >= 0) {

            // The count freezes while the crowd member is dead because of the early return.
            // Example: with _Time 5 it completes on the first frame whose running total passes 5
            // seconds, then restarts from zero.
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

    private enum ConversationType{
        Conversation1,
        Conversation2,
        Conversation3
    }
}
