/*
 * Plays the MobileTalking animation with the state's holder object and completes after _Time
 * seconds counted in Update. A negative _Time disables the timeout, and counting pauses while the
 * agent is dead.
 */
using UnityEngine;

public class MobileTalking : State
{
    [SerializeField]
    float _Time = 5f;

    float mTime;

    private int mAnimationState = Animator.StringToHash("MobileTalking");
    public override int AnimationState
    {
        get
        {
            return mAnimationState;
        }

        set
        {
            mAnimationState = value;
        }
    }

    public override void Start()
    {
        base.Start();
        InstantiateHolder();
    }

    public override void Update()
    {
        base.Update();
        if (CrowdAIInstance.IsDead)
            return;

        if (_Time >= 0)
        {
            // mTime is zeroed before OnCompleted, so a restarted state counts from zero again.
            mTime += Time.deltaTime;
            if (mTime > _Time)
            {
                mTime = 0f;
                OnCompleted();
            }
        }
    }

    public override void OnCompleted()
    {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }
}
