/*
 * Puts the crowd member into the hostage pose opposite a gun holder. Start stores the nav agent's
 * radius and sets it to zero, then moves the body forward along its local z by an offset chosen
 * from the CostumeConfig gender. The saved radius is put back whenever OnCompleted or EventOccured
 * runs, before their base calls.
 */
using UnityEngine;

public class HoldingHostageGunResponse : State {
    [SerializeField]    float _Time = 5.0f; // if _Time is -1 then it will wait to idenfinitily.

    float mTime;
    int mAnimationState = Animator.StringToHash("HoldingHostageGunResponse");

    /// <summary>
    /// Local z offsets: 0.153 for male, and 0.17 for female or any other value.
    /// </summary>
    float mMaleOffset = 0.153f ;
    float mFemaleOffset = 0.17f ;

    float mRadius;

    public override int AnimationState {
        get {return mAnimationState;}
        set {mAnimationState=value;}
    }
    // Use this for initialization
    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();

        // Saved here so the zeroed radius can be restored when the state ends or a mission event
        // arrives.
        mRadius = CrowdAIInstance.Agent.radius;
        CrowdAIInstance.Agent.radius = 0;

        // A CostumeConfig must exist on this CrowdAI or one of its parents. Example: a male at
        // local z 1.0 moves to 1.153.
        CostumeConfig costumeConfig = CrowdAIInstance.GetComponentInParent<CostumeConfig> ();

        switch (costumeConfig.Gender)
        {
            case CostumeConfig.Genders.Male:
                {
                    CrowdAIInstance.gameObject.transform.localPosition = new Vector3 (CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mMaleOffset);
                }
                break;
            case CostumeConfig.Genders.Female:
                {
                    CrowdAIInstance.gameObject.transform.localPosition = new Vector3 (CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mFemaleOffset);
                }
                break;
            default:
                {
                    CrowdAIInstance.gameObject.transform.localPosition = new Vector3 (CrowdAIInstance.gameObject.transform.localPosition.x, CrowdAIInstance.gameObject.transform.localPosition.y, CrowdAIInstance.gameObject.transform.localPosition.z + mFemaleOffset);
                }
                break;
        }
    }
    public override void Update ()
    {
        base.Update ();

        if(CrowdAIInstance.IsDead)
            return;

        // The timer works as elsewhere: a negative _Time keeps the pose until an event or some
        // other completion.
        if (_Time >= 0) {

            mTime += Time.deltaTime;

            if(mTime>_Time){

                mTime = 0.0f;
                OnCompleted();
            }
        }
    }

    public override void OnCompleted ()
    {
        CrowdAIInstance.Agent.radius = mRadius;
        base.OnCompleted ();
    }
    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        CrowdAIInstance.Agent.radius = mRadius;
        base.EventOccured (event_, crowdAI_, go_);
    }
}
