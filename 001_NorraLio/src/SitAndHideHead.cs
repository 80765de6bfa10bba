/*
 * Timed state with the SitAndHideHead animation that spawns its holder at start and completes
 * after _Time seconds while alive.
 */
using UnityEngine;

public class SitAndHideHead : State {



    [SerializeField]
    private float _Time = 5.0f;

    private float mTime;

    private int mAnimationState = Animator.StringToHash("SitAndHideHead");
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
    }

    public override void Update()
    {
        base.Update();
        if (CrowdAIInstance.IsDead) return;
        // Completion needs mTime strictly above _Time, so with 5 it comes on the first frame past
        // five seconds; a negative _Time never completes.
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

    //public override animation complete
    public override void OnCompleted() {
        base.OnCompleted();
    }

    public override void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_) {
        base.EventOccured(event_, crowdAI_, go_);
    }

}
