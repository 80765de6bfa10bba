/*
 * Walks the crowd character after the CrowdAI found under _TargetGo, updating the destination each
 * frame and completing when the agent has arrived and stopped.
 */
using UnityEngine;

public class ChaseWalk : State {

	[SerializeField]
	private GameObject _TargetGo;

	private Transform mTargetTransform;

	/// <summary>
	/// No setter is overridden here, and the Walk hash is recomputed on every read.
	/// </summary>
	public override int AnimationState {
		get{ return Animator.StringToHash("Walk"); }
	}

	public override void Start () {
		base.Start();
		InstantiateHolder();

		mTargetTransform = _TargetGo.GetComponentInChildren<CrowdAI>().transform;
	}

	public override void Update () {
		base.Update();

		if (CrowdAIInstance.IsDead) {
			return;
		}

		Vector3 targetPos = mTargetTransform.position;

		CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
		CrowdAIInstance.Agent.SetDestination (targetPos);

		if (!CrowdAIInstance.Agent.pathPending) {

			// Only the path's remaining distance is checked, with no straight-line distance test,
			// and the agent's own stopping distance is used unchanged.
			if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance) {

				if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0) {

					OnCompleted(); 
				}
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
