using UnityEngine;
using System;

public class State : MonoBehaviour
{
    [SerializeField]
    private State _NextState;
    [SerializeField]
    private string _SpeechBubbleText;
    [SerializeField]
    private Handler[] handler;
    [SerializeField]
    public Holder _Holder;

    private CrowdAI mCrowdAIInstance;

    /// <summary>
    /// The first trigger fired on entry is the hash of "Idle", unless a subclass overrides
    /// AnimationState.
    /// </summary>
    private int mAnimState = Animator.StringToHash("Idle");

    private float mSpeed = 0.6f;

    private float mRotateSpeed = 8.0f;

    [HideInInspector]
    public virtual int AnimationState { get { return mAnimState; } set { mAnimState = value; } }

    [HideInInspector]
    public virtual float Speed { get { return mSpeed; } set { mSpeed = value; } }

    [HideInInspector]
    public float RotateSpeed { get { return mRotateSpeed; } set { mRotateSpeed = value; } }

    public CrowdAI CrowdAIInstance { get { return mCrowdAIInstance; } set { mCrowdAIInstance = value; } }

    private GameObject mGo;

    #region Virtual Functions

    public virtual void Awake()
    {
        // State objects start inactive and run only once activated. CrowdAIInstance must be
        // assigned before that, because OnEnable and Start read it without a null check.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called on the first frame where this State begins
    /// </summary>
    public virtual void Start()
    {
        if (mCrowdAIInstance.IsDead)
            return;

        // The agent's speed is set again every time a state is entered, so each state's Speed
        // takes effect on entry.
        mCrowdAIInstance.Agent.speed = Speed;

        mCrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);

        // Show the speech bubble
        if (String.IsNullOrEmpty (_SpeechBubbleText))
            mCrowdAIInstance.SpeechBubble.gameObject.SetActive(false);
        else
        {
            mCrowdAIInstance.SpeechBubble.gameObject.SetActive(true);
            mCrowdAIInstance.SpeechBubble.SetText(_SpeechBubbleText);
        }
	}

    /// <summary>
    /// This is called on the update cycle
    /// </summary>
	public virtual void Update ()
    {
        if (mCrowdAIInstance.IsDead)
            return;
	}

    /// <summary>
    /// This function is called when a parent State becomes active. This is really because a manual activation or a child inerheriting
    /// </summary>
    public virtual void OnEnable()
    {
        if (mCrowdAIInstance.IsDead)
            return;

        mCrowdAIInstance.Agent.speed = Speed;

        mCrowdAIInstance.CrowdAnimator.SetTrigger(AnimationState);

        // Show the speech bubble
        if(_SpeechBubbleText == string.Empty)
            mCrowdAIInstance.SpeechBubble.gameObject.SetActive(false);
        else
        {
            mCrowdAIInstance.SpeechBubble.gameObject.SetActive(true);
            mCrowdAIInstance.SpeechBubble.SetText(_SpeechBubbleText);
        }
    }

    /// <summary>
    /// Function called when a parent State has its active status set to false. This is really a manual deactivation or a child inherits
    /// </summary>
    public virtual void OnDisable()
    {
    }

    /// <summary>
    /// A manual check by developers to ensure everything is working fine
    /// </summary>
    public virtual void DebugCheats()
    {
    }

    /// <summary>
    /// This function is called by a parent State to alter a child's state. If we want this State to do anything after it just does it here.
    /// 
    /// What is a parent and what is a child? A State is just a heirarchy and we are just transitioning between them. Its a course of action
    /// </summary>
    /// <param name="event_">Missions and Stuff for now</param>
    /// <param name="go_">Notification Object</param>
    public virtual void EventOccured(MissionManager.MissionEvent event_, CrowdAI crowdAI_, GameObject go_)
    {
        // Handlers are checked in array order, and every matching entry calls SetAIState, not just
        // the first one. A dead character never switches.
        foreach (Handler h in handler)
        {
            if (h.ThisEvent == event_ && !crowdAI_.IsDead)
                crowdAI_.SetAIState(h.State);
        }
    }

    /// <summary>
    /// Notification from the Animation State for some required action in between of an animation
    /// </summary>
    public virtual void AnimationStateInBetweenEvent()
    { }

    /// <summary>
    /// Notification from Animation State for when a certain action completes
    /// </summary>
    public virtual void AnimationStateCompleteEvent()
    { }

    /// <summary>
    /// Notification when a bullet reaches its destination, only given to the enemies
    /// </summary>
    public virtual void OnBulletReached()
    { }

    /// <summary>
    /// This has a next state chosen in the inspector and the next state just gets valled and with that declared parameter
    /// </summary>
    public virtual void OnCompleted()
    {
        // The next state comes from the inspector. Unlike the other entry points, there is no dead
        // check here.
        mCrowdAIInstance.SetAIState(_NextState);
    }

    /// <summary>
    /// Rotate The AI towards the Target
    /// </summary>
    /// <param name="goTransform_">AI Transform</param>
    /// <param name="target_">Target Transform</param>
    public virtual void RotateTowards (Transform goTransform_, Transform target_)
    {
        // A null target leaves the rotation unchanged.
        if (target_ != null)
        {
            Vector3 goDir = target_.position - goTransform_.position;
            goDir = goDir.normalized;

            Quaternion lookRotation = Quaternion.LookRotation(goDir);

            // The blend factor depends on frame time. At a rotate speed of 8 and 60 fps, t is
            // about 0.13, so the character turns about 13% of the remaining angle each frame and
            // eases in rather than snapping.
            goTransform_.rotation = Quaternion.Slerp(goTransform_.rotation, lookRotation, Time.deltaTime * mRotateSpeed);
        }
    }

    #endregion

    /// <summary>
    /// Get the GameObject of a bone
    /// </summary>
    /// <param name="boneType_">Depends on the state which bone we are currently at and then we get that bone in the current instance</param>
    /// <returns>returns the bone GameObject, or null if it is not found</returns>
    public GameObject GetBone(Bones.BoneType boneType_)
    {
        // This is a linear scan that returns the first entry whose key matches, or null.
        foreach (var kvp in mCrowdAIInstance.BonesDictionary)
        {
            if (kvp.Key == boneType_)
                return kvp.Value;
        }
        return null;
    }

    /// <summary>
    /// Holder is important. Holders are weapons or something which is required to be kept at different bones in the inspector, and we just get the reference of that bone and add in the position
    /// and the rotation of the Holders.
    /// </summary>
    public GameObject InstantiateHolder()
    {
        GameObject goBone = this.GetBone(_Holder.boneType);
        // If the prefab or the bone is missing, nothing is created and the last created instance
        // (or null) is returned.
        if (_Holder._Go != null && goBone != null)
        {
            HolderInstance hInstance = _Holder._Go.GetComponent<HolderInstance>();
            // The bone must carry a LocalTransform, and the prefab must carry a HolderInstance.
            LocalTransform.Transforms tf = goBone.GetComponent<LocalTransform>().GetTransform(hInstance.HolderType);

            mGo = Instantiate(_Holder._Go, _Holder._Go.transform.position, _Holder._Go.transform.rotation) as GameObject;
            // Parenting keeps the world pose, so the local offsets must be set after this line to
            // place the item relative to the bone. This overrides the spawn position above.
            mGo.transform.parent = goBone.transform;
            mGo.transform.localPosition = tf.localPosition;
            mGo.transform.localEulerAngles = tf.localRotation;
            mGo.GetComponent<HolderInstance>().StartAnimation(mCrowdAIInstance.CrowdAnimator);
        }
        return mGo;
    }

    [Serializable]
    public class Handler
    {
        [SerializeField]
        private MissionManager.MissionEvent _Event;
        [SerializeField]
        private State _State;

        public MissionManager.MissionEvent ThisEvent { get { return _Event; } set { _Event = value; } }
        public State State { get { return _State; } set { _State = value; } }
    }

    [Serializable]
    public class Holder
    {
        [SerializeField]
        public GameObject _Go;
        [SerializeField]
        public Bones.BoneType boneType;
    }
}
