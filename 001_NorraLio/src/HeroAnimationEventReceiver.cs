/*
 * Public parameterless methods that animation events on the entry clips can call by name; two of
 * them forward particle locations and this GameObject through Locator.OnParticleEffectsEvent.
 */
using UnityEngine;

public class HeroAnimationEventReceiver : MonoBehaviour {

	public HeroAnimationEventReceiver(){

	}

	public void EntryOneStarted () {
	
	}

	public void EntryOneEnded () {

		Locator.OnParticleEffectsEvent.Invoke(Location.DaldetraLeg2, this.gameObject);
		Locator.OnParticleEffectsEvent.Invoke(Location.DaldetraLeg21, this.gameObject);
	}

	public void EntryTwoStarted () {

		Locator.OnParticleEffectsEvent.Invoke(Location.DaldetraLeg1, this.gameObject);
	}

	public void EntryTwoEnded () {
	
	}

}
