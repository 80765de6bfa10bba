/*
 * Makes the crowd character follow a target, setting its NavMesh destination again every frame,
 * and completes once it has arrived and stopped. The target is the CrowdAI under _Target when one
 * exists, otherwise _Target itself.
 */
using UnityEngine;

public class Chase : Movement {
	[SerializeField]
	private Transform _Target;

	private Transform mTargetTransform;

	private float mStoppingDistance = 0.3f;

	public override void Start () {
		base.Start();
		InstantiateHolder();

		if (_Target.GetComponentInChildren<CrowdAI>() != null) {
			mTargetTransform = _Target.GetComponentInChildren<CrowdAI>().transform;
		}
		else {
			mTargetTransform = _Target;
		}

		// Stopping distance is forced to 0.3, replacing the agent's own setting. The same value is
		// also the straight-line arrival limit used in Update.
		CrowdAIInstance.Agent.stoppingDistance = mStoppingDistance;
	}

	public override void Update () {
		base.Update();
		
		if (CrowdAIInstance.IsDead) {
			return;
		}

		Vector3 targetPos = mTargetTransform.position;

		CrowdAIInstance.gameObject.transform.LookAt(CrowdAIInstance.Agent.steeringTarget);
		CrowdAIInstance.Agent.SetDestination (targetPos);
		float dist = Vector3.Distance (CrowdAIInstance.gameObject.transform.position, targetPos);

		if (!CrowdAIInstance.Agent.pathPending) {

			if (CrowdAIInstance.Agent.remainingDistance <= CrowdAIInstance.Agent.stoppingDistance && dist <= CrowdAIInstance.Agent.stoppingDistance) {

				// Unlike the int-cast test in BriefcaseHandling, this needs a squared speed of
				// exactly zero.
				if (!CrowdAIInstance.Agent.hasPath || CrowdAIInstance.Agent.velocity.sqrMagnitude == 0f) {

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
