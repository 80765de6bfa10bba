/*
 * Base for walking and running states. Start maps the serialized MovementType to a Walk or Run
 * animation hash and a Speed, and swaps in a limp speed and the Limping flag when the agent is
 * injured. Update applies the limp once if the agent becomes injured later.
 */
using UnityEngine;

public class Movement : State
{
    enum MovementType { Walk, Run}

    [SerializeField]
    MovementType _MovementType;

    float mWalkSpeed = 0.6f;
    float mRunSpeed = 2f;
    float mLimpSpeed = 0.4f;

    bool mCallOnce;

    int mAnimationState = Animator.StringToHash("Idle");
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
        // Speed and the animation hash are set before base.Start, so both are already chosen when
        // it runs.
        switch(_MovementType)
        {
            case MovementType.Walk:
                mAnimationState = Animator.StringToHash("Walk");
                Speed = mWalkSpeed;
                // Limp speed depends on the gait: 0.4 when walking, 1.5 when running.
                mLimpSpeed = 0.4f;
                break;

            case MovementType.Run:
                mAnimationState = Animator.StringToHash("Run");
                Speed = mRunSpeed;
                mLimpSpeed = 1.5f;
                break;

            default:
                mAnimationState = Animator.StringToHash("Walk");
                Speed = mWalkSpeed;
                break;
        }

        if (CrowdAIInstance.Injured)
        {
            CrowdAIInstance.CrowdAnimator.SetBool("Limping", true);
            Speed = mLimpSpeed;
        }
        
        base.Start();

        // Each agent gets its own random CycleOffset in [0,1].
        CrowdAIInstance.CrowdAnimator.SetFloat("CycleOffset", Random.Range(0f, 1f));
    }

    public override void Update()
    {
        base.Update();

        if (CrowdAIInstance.IsDead)
            return;

        // mCallOnce is not set in Start, so an agent injured from the start also passes this block
        // on its first update and draws a new CycleOffset.
        if (CrowdAIInstance.Injured && !mCallOnce)
        {
            CrowdAIInstance.CrowdAnimator.SetBool("Limping", true);
            Speed = mLimpSpeed;
            CrowdAIInstance.Agent.speed = Speed;
            mCallOnce = true;
            CrowdAIInstance.CrowdAnimator.SetFloat("CycleOffset", Random.Range(0f, 1f));
        }
    }
}
