/*
 * Timed state that turns the character toward a target once at entry, announces GunSpotted with
 * the character's parent object, and completes after _Time seconds.
 */
using UnityEngine;

public class PullOutGun : State {



    [SerializeField]
    private float _Time = 5.0f;

    private float mTime;

    [SerializeField]
    private Transform _Target;

    private Transform mSource;

    private int mAnimationState = Animator.StringToHash("PullOutGun");
    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }
    //public override startstate
    public override void Start() {
        base.Start();

        InstantiateHolder();

        // With no target assigned the scene's HeroScript is used; otherwise the CrowdAI under the
        // assigned object.
        if (_Target == null) {
            _Target = FindObjectOfType<HeroScript> ().gameObject.transform;
        } else
            _Target = _Target.GetComponentInChildren<CrowdAI>().transform;
        mSource = CrowdAIInstance.gameObject.transform;
        // Facing is set once here with y flattened and is not updated while the state runs.
        LookAt(mSource,_Target);

		MissionManager.OnMissionEvent.Invoke(MissionManager.MissionEvent.GunSpotted, CrowdAIInstance.gameObject.transform.parent.gameObject);
    }

    public override void Update()
    {
        base.Update();
        if (CrowdAIInstance.IsDead) return;
       
            // A negative _Time disables the timeout; mTime must exceed it, so with 5 the state
            // ends on the first frame after five seconds have accumulated.
            if (_Time >= 0)
                {
                mTime += Time.deltaTime;
                    if (mTime > _Time)
                    {
                        mTime = 0;
                        OnCompleted();                    

                    }
            }
    }

    private void LookAt(Transform source_, Transform target_)
    {
        Vector3 targetDir = (target_.position - source_.position);
        targetDir.y = 0;
        targetDir = targetDir.normalized;

        Quaternion lookRot = Quaternion.LookRotation(targetDir);
        source_.rotation = lookRot;

    }

    //public override animation complete
    public override void OnCompleted() {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
