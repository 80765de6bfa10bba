/*
 * State that throws the spawned holder at a target and deals damage on arrival. Start resolves the
 * target and faces it. The animation's mid event detaches the object, and Update then flies it to
 * a point half a unit above the target, completing when it gets there.
 */
using UnityEngine;

public class ThrowObject : State {

    [SerializeField]
    private Transform _Target;

    private int mAnimationState = Animator.StringToHash("ThrowObject");
    public override int AnimationState {
        get {
            return mAnimationState;
        }
        set {
            mAnimationState = value;
        }
    }

    private Transform mTargetTransform;

    private GameObject mHolderGo;

    private bool onMidEvent;

    //public override startstate
    public override void Start() {
        base.Start();

        if (_Target == null){
            mTargetTransform = FindObjectOfType<HeroScript> ().gameObject.transform;
        } else
            mTargetTransform = _Target.GetComponentInChildren<CrowdAI>().transform;
        mHolderGo = InstantiateHolder();
		onMidEvent = false;
        CrowdAIInstance.Agent.transform.LookAt(mTargetTransform);
    }

    public override void AnimationStateInBetweenEvent(){
        onMidEvent = true;
        mHolderGo.transform.parent = null;
        var trailRenderer_ = mHolderGo.GetComponent<TrailRenderer>();
        trailRenderer_.sortingOrder = 10;
        trailRenderer_.startWidth = 0.01f;
        trailRenderer_.endWidth = 0.0f;
        trailRenderer_.enabled = false;
    }

    public override void Update() {
        base.Update();

        if (onMidEvent) {
            // Each frame the object orbits the target about the world x axis at 20 degrees per
            // second, then moves up to 3 units per second toward the aim point.
            mHolderGo.transform.RotateAround (mTargetTransform.position,Vector3.right, -20 * Time.deltaTime);
            mHolderGo.transform.position = Vector3.MoveTowards (mHolderGo.transform.position,mTargetTransform.position + Vector3.up/2,Time.deltaTime * 3);
        }

		// MoveTowards lands exactly on the aim point once it is within one step, which lets this
		// distance reach zero.
		if(Vector3.Distance(mHolderGo.transform.position,mTargetTransform.position + Vector3.up/2) <= 0f) {


				OnCompleted ();

		}
	}

	public override void OnCompleted(){

		var crowd = mTargetTransform.GetComponentInParent<CrowdAI> ();
		var hero = mTargetTransform.GetComponentInParent<HeroScript> ();
		// A CrowdAI target takes banana-type throwable damage and gets its animator speed set back
		// to 1; otherwise the hero is hit.
		if (crowd != null) {
			crowd.ReceivedThrowableAttack (false, Throwable.ThrowableType.Banana, CrowdAIInstance.Damage, CrowdAIInstance.transform);
			crowd.CrowdAnimator.speed = 1f;
		} else
			hero.ReceivedObjectAttack ();
		base.OnCompleted ();
	}

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
