/*
 * Receives animation events on a character and turns them into particle effects through Locator at
 * the hand, finger, leg and toe locations. The striking events also play melee sounds through a
 * SFXEventReceiver on the same object.
 */
using UnityEngine;

public class AnimationEventReceiverParticleEffectsDaldetra : MonoBehaviour
{
    SFXEventReceiver mSFXEventReceiverRef;

	// Use this for initialization
	void Start ()
    {
        mSFXEventReceiverRef = GetComponent<SFXEventReceiver>();
	}

    public void HandTrail()
    {
        Locator.OnParticleEffectsEvent(Location.DaldetraHand, this.gameObject);
    }

    /// <summary>
    /// punchType_ arrives from the animation event as an int and is compared with EnemyAttackType
    /// values. Punch plays the random melee sound and ButtStomp plays the special one. Any other
    /// value plays no sound, but the finger effect still fires.
    /// </summary>
    public void HandPunch(int punchType_)
    {
        if (punchType_ == (int)HeroAnimData.EnemyAttackType.Punch)
        {
            mSFXEventReceiverRef.cbSFXEventReceiver(SFXEventReceiver.SFXEventName.MELEERANDOM.ToString());
        }
        else if (punchType_ == (int)HeroAnimData.EnemyAttackType.ButtStomp)
        {
            mSFXEventReceiverRef.cbSFXEventReceiver(SFXEventReceiver.SFXEventName.MELEESPECIAL.ToString());
        }
        Locator.OnParticleEffectsEvent(Location.DaldetraHandFinger, this.gameObject);
    }

    public void RLegTrail()
    {
        Locator.OnParticleEffectsEvent(Location.DaldetraRLeg, this.gameObject);
    }

    public void LLegTrail()
    {
        Locator.OnParticleEffectsEvent(Location.DaldetraLLeg, this.gameObject);
    }

    public void RLegPunch()
    {
        Locator.OnParticleEffectsEvent(Location.DaldetraRLegToe, this.gameObject);
        mSFXEventReceiverRef.cbSFXEventReceiver(SFXEventReceiver.SFXEventName.MELEERANDOM.ToString());
    }
    public void LLegPunch()
    {
        Locator.OnParticleEffectsEvent(Location.DaldetraLLegToe, this.gameObject);
        mSFXEventReceiverRef.cbSFXEventReceiver(SFXEventReceiver.SFXEventName.MELEERANDOM.ToString());
    }
}
