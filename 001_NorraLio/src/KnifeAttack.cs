/*
 * Drives a knife attack from a crowd agent on another crowd agent or, when no target is set, on
 * the hero. Start resolves the target, freezes a crowd victim by zeroing its agent speed, turns
 * the attacker to face it on the horizontal plane and raises KnifeSpotted. Each in-between
 * animation event then deals the attacker's Damage and shows the knife particle. The state
 * completes once the hit count reaches _TotalAttacks.
 */
using UnityEngine;

public class KnifeAttack : State
{
    [SerializeField]
    Transform _Target;
    /// <summary>
    /// Number of hits before completion: 1 ends the state after the first hit, and a negative value
    /// never completes it from here.
    /// </summary>
    [SerializeField]
    int _TotalAttacks = 1;

    int mNumberOfTimes;
    CrowdAI mCrowdAI;
    HeroScript mHero;

    int mAnimationState = Animator.StringToHash("KnifeAttack");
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

        if (_Target == null)
        {
            //Its hero
            mHero = FindObjectOfType<HeroScript>();
            _Target = mHero.gameObject.transform;
        }
        else
        {
            // A set target is replaced by the transform of the CrowdAI found beneath it.
            mCrowdAI = _Target.GetComponentInChildren<CrowdAI>();
            _Target = mCrowdAI.transform;
            mCrowdAI.Agent.speed = 0;
        }

        LookAt(CrowdAIInstance.gameObject.transform, _Target);

        MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.KnifeSpotted, CrowdAIInstance.gameObject.transform.parent.gameObject);
    }

    void LookAt(Transform source_, Transform target_)
    {
        var targetPos = target_.position - source_.position;
        // Flattens the direction so the facing stays level.
        targetPos.y = 0;
        targetPos = targetPos.normalized;
        var targetRot = Quaternion.LookRotation(targetPos);

        source_.rotation = targetRot;
    }

    public override void AnimationStateInBetweenEvent()
    {
        // Every event is counted, even when neither victim reference is set.
        mNumberOfTimes++;

        if (mCrowdAI != null)
        {
            mCrowdAI.ReceivedKnifeAttack(false, CrowdAIInstance.Damage);
            CrowdAIInstance.ShowParticle(Location.CrowdKnife);
        }
        else if (mHero != null)
        {
            mHero.ReceivedKnifeAttack(CrowdAIInstance.Damage);
            CrowdAIInstance.ShowParticle(Location.CrowdKnife);
        }

        if (mNumberOfTimes >= _TotalAttacks && _TotalAttacks >= 0)
        {
            OnCompleted();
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
