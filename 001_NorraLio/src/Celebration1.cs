/*
 * Plays the Celebration1 animation state with the character turned toward the first child of this
 * state's object. Update can complete the state after _Time seconds.
 */
using UnityEngine;

public class Celebration1 : State {

	/// <summary>
	/// The default of -1 turns the timer off, so the state stays until something else completes it.
	/// </summary>
	[SerializeField]
	private float _Time = -1;

	private Transform mLookAt;
	private float mTime = 0;
	private int mAnimationState = Animator.StringToHash("Celebration1");

	public override int AnimationState {
		get { return mAnimationState; }
		set { mAnimationState = value; }
	}

	public override void Start () {
		base.Start();
		InstantiateHolder();

		mLookAt = transform.GetChild(0);
		CrowdAIInstance.Agent.transform.LookAt(mLookAt);
	}

	public override void Update () {
		base.Update();

		if (CrowdAIInstance.IsDead) {
			return;
		}

		if (_Time >= 0) {
			mTime += Time.deltaTime;
			if (mTime > _Time) {
				mTime = 0;
				OnCompleted();
			}
		}
	}

	public override void OnCompleted () {
		base.OnCompleted();
	}

	public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_){
		base.EventOccured(event_, crowdAI_, go_);
	}
}
