/*
 * Has the crowd member shoot a target a set number of times. Start resolves the target, faces it,
 * raises the BulletFired mission event and finds the Gun under the agent. Each
 * AnimationStateCompleteEvent fires a bullet and starts a 2-second timer; when the timer expires,
 * Update faces the target again and sets the GunAttack trigger. Each OnBulletReached while the
 * crowd member is alive applies damage and counts one landed shot.
 */
using UnityEngine;

public class GunAttack : State {

    [SerializeField]    int _TotalShoots = 3;
    [SerializeField]    Transform _Target;
    /// <summary>
    /// Number of shots that have landed, compared with _TotalShoots.
    /// </summary>
    int     mNumberOfTimes;
    Gun mGun;
    float timer;
    /// <summary>
    /// Seconds between a fired bullet and the next GunAttack trigger.
    /// </summary>
    float delay = 2f;
    bool startTimer;

    int mAnimationState = Animator.StringToHash("GunAttack");
    
    public override int AnimationState {
        get {return mAnimationState;}
        set {mAnimationState=value;}
    }

    public override void Start ()
    {
        base.Start ();
        InstantiateHolder ();

        // With no _Target set, the HeroScript object is shot at; otherwise the target becomes the
        // CrowdAI under _Target.
        if (_Target == null)
            _Target = FindObjectOfType<HeroScript> ().gameObject.transform;
        else
            _Target = _Target.GetComponentInChildren<CrowdAI> ().transform;

        LookAt (CrowdAIInstance.gameObject.transform, _Target);

        MissionManager.OnMissionEvent.Invoke (MissionManager.MissionEvent.BulletFired,CrowdAIInstance.gameObject.transform.parent.gameObject);
        mGun = CrowdAIInstance.Agent.gameObject.GetComponentInChildren<Gun> ();
    }


    void LookAt(Transform source_,Transform target_){
        Vector3 pos = target_.position - source_.position;
        // Zeroes y so the facing stays level.
        pos.y = 0;
        pos = pos.normalized;
        Quaternion rot = Quaternion.LookRotation(pos);
        source_.rotation = rot;
    }
    // Update is called once per frame
    public override void Update ()
    {
        base.Update ();


        if(CrowdAIInstance.IsDead)
            return;

        if (startTimer) {
            timer += Time.deltaTime;
            if (timer >= delay) {
                Reset ();
                if(!CrowdAIInstance.IsDead){
                    LookAt (CrowdAIInstance.gameObject.transform, _Target);
                    CrowdAIInstance.CrowdAnimator.SetTrigger ("GunAttack");
                }
                
            }
        } 
    }

    void Reset(){
        startTimer = false;
        timer = 0;
    }

    public override void AnimationStateCompleteEvent ()
    {
        if(CrowdAIInstance.IsDead)
            return;
        
        LookAt (CrowdAIInstance.gameObject.transform, _Target);
        mGun.FireBullet (_Target.gameObject);
        if(!CrowdAIInstance.IsDead)
            startTimer = true;
    }


    public override void OnBulletReached ()
    {
        if(CrowdAIInstance.IsDead)
            return;

        mNumberOfTimes ++;

        CrowdAI b = _Target.GetComponentInParent<CrowdAI> ();
        HeroScript c = _Target.GetComponentInParent<HeroScript> ();

        // Damage goes to a CrowdAI above the target if there is one, and otherwise to its
        // HeroScript.
        if (b != null) {
            b.ReceivedGunFier (false,false,CrowdAIInstance.Damage,CrowdAIInstance.Agent.transform);
        } else {
            c.ReceivedGunFier (false,CrowdAIInstance.Damage);
        }

        // Example: with _TotalShoots 3 the third landed bullet completes the state, and 0
        // completes it on the first. A negative value never completes it here.
        if (mNumberOfTimes >= _TotalShoots && _TotalShoots >= 0) {
            Reset ();
            OnCompleted ();
        }
    }

    public override void OnCompleted ()
    {
        base.OnCompleted ();
    }

    public override void EventOccured (MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        base.EventOccured (event_, crowdAI_, go_);
    }
}
