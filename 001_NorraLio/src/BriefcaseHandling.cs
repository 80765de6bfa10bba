/*
 * Walks this crowd character to a target character and hands over a held object. Start finds the
 * target's CrowdAI and reuses an existing holder or creates one. Update steers toward the target
 * each frame. OnCompleted moves the holder onto the target's bone and swaps its animation between
 * the two animators. It then raises ObjectTaken and completes both characters' current states.
 */
using UnityEngine;

public class BriefcaseHandling : Movement {

	[SerializeField]
	public GameObject _Target;

	private Transform mTargetTransform;
	private GameObject mHolderGo;

	public override void Start () {
		base.Start();
		mTargetTransform = _Target.GetComponentInChildren<CrowdAI>().transform;

		HolderInstance holder = CrowdAIInstance.transform.GetComponentInChildren<HolderInstance>();
		if (holder != null) {
			mHolderGo = holder.gameObject;
		} else {
			mHolderGo = InstantiateHolder();
		}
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
				
				// The int cast truncates, so a squared speed of 0.9 counts as stopped. Arrival
				// also needs both the path distance and the straight-line distance to be within
				// stopping distance.
				if (!CrowdAIInstance.Agent.hasPath || (int)CrowdAIInstance.Agent.velocity.sqrMagnitude == 0) {

					OnCompleted(); 
				}
			}
		}

	}

	public override void OnCompleted () {
		CrowdAI targetAI = mTargetTransform.GetComponent<CrowdAI>();
		GameObject bone = targetAI.CurrentAIState.GetBone(_Holder.boneType);

		// The old local pose is reapplied after reparenting, so the holder keeps the same offset
		// from the bone that it had from its previous parent.
		Vector3 pos = mHolderGo.transform.localPosition;
		Quaternion rot = mHolderGo.transform.localRotation;

		mHolderGo.transform.parent = bone.transform;

		mHolderGo.transform.localPosition = pos;
		mHolderGo.transform.localRotation = rot;

		HolderInstance holder = mHolderGo.GetComponent<HolderInstance>();
		holder.StartAnimation(targetAI.CrowdAnimator);

		holder.StopAnimation(CrowdAIInstance.CrowdAnimator);

		MissionManager.OnMissionEvent(MissionManager.MissionEvent.ObjectTaken, CrowdAIInstance.gameObject.transform.parent.gameObject);

		targetAI.CurrentAIState.OnCompleted();
		base.OnCompleted();
	}

	public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
		base.EventOccured(event_, crowdAI_, go_);
	}
}
