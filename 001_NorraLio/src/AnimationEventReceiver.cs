/*
 * Forwards animation events raised on this object to the CrowdAI found on this object or a parent.
 * The CrowdAI reference is resolved once in Start, and CrowdAI then drops or relays each call.
 */
using UnityEngine;

public class AnimationEventReceiver : MonoBehaviour
{
    private CrowdAI mCrowdAI;

    // Use this for initialization
    void Start()
    {
        mCrowdAI = GetComponentInParent<CrowdAI>();
    }

    public void AnimationStateCompleteEvent()
    {
        mCrowdAI.AnimationStateCompleteEvent();
    }

    public void AnimationStateInBetweenEvent()
    {
        mCrowdAI.AnimationStateInBetweenEvent();
    }

    public void DeathAnimationInBetweenEvent()
    {
        mCrowdAI.DeathAnimationInBetweenEvent();
    }

    public void DeathAnimationCompleteEvent()
    {
        mCrowdAI.DeathAnimationCompleteEvent();
    }
}
