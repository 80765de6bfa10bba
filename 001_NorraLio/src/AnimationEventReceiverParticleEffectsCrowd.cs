/*
 * Forwards a GroundSlam animation event to the parent CrowdAI, which shows its CrowdBack particle
 * effect.
 */
using UnityEngine;

public class AnimationEventReceiverParticleEffectsCrowd : MonoBehaviour
{
    CrowdAI mCrowdAI;
	// Use this for initialization
	void Start ()
    {
        mCrowdAI = GetComponentInParent<CrowdAI>();
	}

    public void GroundSlam()
    {
        mCrowdAI.ShowParticle(Location.CrowdBack);
    }
}
