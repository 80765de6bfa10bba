/*
 * Fades a CanvasGroup's alpha between _From and _To along one easing curve, using a normalized
 * timer that Update advances after an optional start delay. At each end, the animation type
 * decides whether to stop and report through OnAnimationFinished, turn back once, wrap, or bounce.
 * Play resets the alpha and counters before starting, and PlayReverse starts from the end without
 * touching the alpha. Both depend on the CanvasGroup fetched in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class TweenFedUI : MonoBehaviour
{
    public enum ANIM_TYPE
    {
        ONCE = 0,
        TWICE = 1,
        LOOP = 2,
        PING_PONG = 3,
    }

    public delegate void EventUpdate();
    /// <summary>
    /// Raised only when a ONCE run ends or when the second leg of a TWICE run ends.
    /// </summary>
    public EventUpdate OnAnimationFinished;

    [SerializeField]
    float _Duration = 1;

    [SerializeField]
    float _From = 0;

    [SerializeField]
    float _To = 0;

    [SerializeField]
    ANIM_TYPE _AnimatonType = ANIM_TYPE.ONCE;

    [SerializeField]
    bool _PlayAutomatically = true;

    [SerializeField]
    float _StartDelay = 0;

    [SerializeField]
    bool _AfftectedByTimeScale = true;

    [SerializeField]
    AnimationCurve _AnimationData = new AnimationCurve();

    float mTimerCnt = 0;
    float mStartDelayCnt = 0;
    bool mIsReverse = false;
    bool mPlay = false;
    bool mSecondLeg = false;

    CanvasGroup mCanvasGroup;

    void Awake()
    {
        // Awake runs before the first OnEnable, so the group is ready when OnEnable's Play resets
        // the alpha.
        this.mCanvasGroup = this.GetComponent<CanvasGroup>();
    }

    void OnEnable()
    {
        if (_PlayAutomatically)
            Play();
    }

    void Start()
    {
        // Without auto play, the component switches itself off until Play or PlayReverse sets
        // enabled again.
        if (_PlayAutomatically)
            Play();
        else
            this.enabled = false;
    }

    void Update()
    {
        if (!mPlay)
            return;

        if (mStartDelayCnt < _StartDelay)
        {
            // The delay is counted in seconds, and the frame that completes it leaves the timer
            // and alpha unchanged.
            mStartDelayCnt += (_AfftectedByTimeScale) ? (Time.deltaTime) : (Time.unscaledDeltaTime);
            return;
        }

        if (!mIsReverse)
        {
            // With _Duration 0.5 and a 0.1 s frame the timer grows by 0.2, so a leg takes five
            // such frames; a _Duration of 0 ends the leg on the first step.
            mTimerCnt += (_AfftectedByTimeScale) ? (Time.deltaTime / _Duration) : (Time.unscaledDeltaTime / _Duration);
        }
        else
        {
            mTimerCnt -= (_AfftectedByTimeScale) ? (Time.deltaTime / _Duration) : (Time.unscaledDeltaTime / _Duration);
        }

        switch (_AnimatonType)
        {
            case ANIM_TYPE.ONCE:
                {
                    if ((!mIsReverse && mTimerCnt >= 1 || (mIsReverse && mTimerCnt <= 0)))
                    {
                        if (OnAnimationFinished != null)
                            OnAnimationFinished();

                        // The alpha is still written once more below on this frame, using a timer
                        // that may have passed the end.
                        this.enabled = false;
                    }
                }
                break;
            case ANIM_TYPE.TWICE:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                    {
                        // Started forward, the legs run 0 to 1 and then back to 0; after
                        // PlayReverse they run 1 to 0 and then 0 to 1.
                        if (!mSecondLeg)
                        {
                            mSecondLeg = true;
                            mIsReverse = !mIsReverse;
                        }
                        else
                        {
                            if (OnAnimationFinished != null)
                                OnAnimationFinished();

                            this.enabled = false;
                        }
                    }
                }
                break;
            case ANIM_TYPE.LOOP:
                {
                    if (mTimerCnt >= 1)
                        mTimerCnt = Time.smoothDeltaTime;
                }
                break;
            case ANIM_TYPE.PING_PONG:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                        mIsReverse = !mIsReverse;
                }
                break;
        }

        if (!mIsReverse)
        {
            this.mCanvasGroup.alpha = _From + (_To - _From) * _AnimationData.Evaluate(mTimerCnt);
        }
        else //reverse
        {
            // This equals _From + (_To - _From) * c, the forward formula. With _From 0, _To 1 and
            // c 0.4, both branches give 0.4, so reversal comes only from the falling timer.
            this.mCanvasGroup.alpha = _To + ((_From - _To) - (_From - _To) * _AnimationData.Evaluate(mTimerCnt));
        }
    }

    public void Play()
    {
        ResetToOriginalValues();
        mPlay = true;
    }

    public void PlayReverse()
    {
        mPlay = true;
        mIsReverse = true;
        // The alpha is left as it is; the first Update steps the timer just below 1 and writes the
        // matching alpha.
        mTimerCnt = 1;
        mStartDelayCnt = 0;
        mSecondLeg = false;
        this.enabled = true;
    }

    public void ResetToOriginalValues()
    {
        this.mCanvasGroup.alpha = _From;
        mPlay = false;
        mTimerCnt = 0;
        mStartDelayCnt = 0;
        mSecondLeg = false;
        mIsReverse = false;
        // This also reactivates a component that a finished ONCE or TWICE run disabled, and Play
        // then sets mPlay.
        this.enabled = true;
    }
}
