/*
 * On trigger contact during its owner's state named KnifeAttack, deals one knife attack to another
 * crowd character and completes the attacking state.
 */
using UnityEngine;

public class Knife : MonoBehaviour {

	bool mOnce;

	void Start () {

	}

	void Update () {
		
	}

	void OnTriggerEnter (Collider collider) {

		CrowdAI otherCrowdAI = collider.gameObject.GetComponentInParent<CrowdAI>();
		CrowdAI thisCrowdAI = gameObject.GetComponentInParent<CrowdAI>();

		if(thisCrowdAI.CurrentAIState.gameObject.name == "KnifeAttack" && otherCrowdAI != null && otherCrowdAI != thisCrowdAI && !mOnce){
			// mOnce is never cleared, so each Knife lands at most one hit.
			mOnce = true;
			otherCrowdAI.ReceivedKnifeAttack(false,0);
			if (thisCrowdAI != null){
				thisCrowdAI.CurrentAIState.OnCompleted();
			}
		}
	}
}
