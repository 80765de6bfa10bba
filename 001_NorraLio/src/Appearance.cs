/*
 * Keeps a crowd character hidden for a set time and then reveals it: Start deactivates the
 * character's object, Update adds up frame time, and OnCompleted reactivates the object before
 * running the base completion.
 */
using UnityEngine;

public class Appearance : State {

	[SerializeField]
	private float _Time = 5f;

	private float mTime;
	private int mAnimationState = Animator.StringToHash("Idle");
	public override int AnimationState {
		get { return mAnimationState; }
		set { mAnimationState = value; }
	}


	public override void Awake () {
		base.Awake();
	}

	public override void Start () {
		base.Start();
		InstantiateHolder ();
		CrowdAIInstance.gameObject.SetActive(false);
	}

	public override void Update () {
		base.Update();

		if (CrowdAIInstance.IsDead) {
			return;
		}

		// A negative _Time turns the timer off; with the default 5, completion fires on the first
		// frame after more than 5 seconds have passed.
		if (_Time >= 0) {
			mTime += Time.deltaTime;
			if (mTime > _Time) {
				mTime = 0;
				OnCompleted();
			}
		}
	}
		
	public override void OnCompleted () {
		
		CrowdAIInstance.gameObject.SetActive(true);

		base.OnCompleted();
	}

	public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_){
		base.EventOccured(event_, crowdAI_, go_);
	}
}
