/*
 * Runs a timed hostage-holding pose for a crowd agent. On start it zeroes the agent's navmesh
 * radius and shifts the agent forward along local z by an amount that depends on gender; it then
 * counts time each frame and completes after _Time seconds. The saved radius is put back both when
 * the state completes and when a mission event arrives, so either way out restores it.
 */
using UnityEngine;

public class HoldingHostageKnifeResponse : State
{
    /// <summary>
    /// Seconds before the state completes on its own; a negative value turns the timeout off, so
    /// only a mission event can end the state.
    /// </summary>
    [SerializeField]
    float _Time = 5f;

    /// <summary>
    /// Agent radius saved in Start so it can be restored on exit.
    /// </summary>
    float mRadius;

    float mTime;

    private int mAnimationState = Animator.StringToHash("HoldingHostageKnifeResponse");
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

        mRadius = CrowdAIInstance.Agent.radius;
        // The radius stays zero for as long as the state runs.
        CrowdAIInstance.Agent.radius = 0f;
        var mCostumeConfig = CrowdAIInstance.GetComponentInParent<CostumeConfig>();

        switch (mCostumeConfig.Gender)
        {
            case CostumeConfig.Genders.Male:

                CrowdAIInstance.gameObject.transform.localPosition = new Vector3(CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mMaleOffset);
                break;

            case CostumeConfig.Genders.Female:

                CrowdAIInstance.gameObject.transform.localPosition = new Vector3(CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mFemaleOffset);

                break;

            // Any gender other than Male gets the female offset, 0.17.
            default:

                CrowdAIInstance.gameObject.transform.localPosition = new Vector3(CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mFemaleOffset);
                break;
        }
    }

    float mMaleOffset = 0.153f;
    float mFemaleOffset = 0.17f;

    public override void Update()
    {
        base.Update();
        if (CrowdAIInstance.IsDead)
            return;

        // With _Time 5 the state completes on the first frame that takes mTime past 5. mTime is
        // zeroed first, so a restarted state counts from zero.
        if (_Time >= 0)
        {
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
        CrowdAIInstance.Agent.radius = mRadius;
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        CrowdAIInstance.Agent.radius = mRadius;
        base.EventOccured(event_, crowdAI_, go_);
    }

}
