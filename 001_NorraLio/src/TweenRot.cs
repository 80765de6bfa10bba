/*
 * Rotates the object's local Euler angles between _FromRotation and _ToRotation along one easing
 * curve, driven by a normalized timer that Update moves from 0 to 1, or back. After an optional
 * start delay, the animation type decides at each end whether to stop, turn back once, wrap or
 * bounce, and OnAnimationFinished reports the stops. The public properties change the endpoints
 * and duration, which Update reads every frame, so edits take effect mid-run. Play resets the
 * rotation and starts, while PlayReverse starts from the end without snapping.
 */
using UnityEngine;

public class TweenRot : MonoBehaviour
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
    /// Called only when a ONCE run ends or when the second leg of a TWICE run ends.
    /// </summary>
    public EventUpdate OnAnimationFinished;

    [SerializeField] float _Duration = 1;
    [SerializeField] Vector3 _FromRotation = new Vector3(0,0,0);
    [SerializeField] Vector3 _ToRotation = new Vector3(0,0,0);
    [SerializeField] ANIM_TYPE _AnimatonType = ANIM_TYPE.ONCE;
    [SerializeField] bool _PlayAutomatically = true;
    [SerializeField] float _StartDelay = 0;
    [SerializeField] bool _AfftectedByTimeScale = true;
    /// <summary>
    /// Must be assigned, since Update and every rotation write evaluate it.
    /// </summary>
    [SerializeField] AnimationCurve _AnimationData;

    public Vector3 FromRotation
    {
        get { return _FromRotation; }
        set { _FromRotation = value; }
    }

    public Vector3 ToRotation
    {
        get { return _ToRotation; }
        set { _ToRotation = value; }
    }

    /// <summary>
    /// Seconds per leg, read every frame; changing it mid-run alters the speed from the next frame
    /// without rescaling the progress already made.
    /// </summary>
    public float Duration
    {
        get { return _Duration; }
        set { _Duration = value; }
    }

    float mTimerCnt = 0;
    float mStartDelayCnt = 0;
    bool mIsReverse = false;
    bool mPlay = false;
    bool mSecondLeg = false;

    void OnEnable()
    {
        if (_PlayAutomatically)
        {
            // Re-enabling with auto play restarts from the start; Play resets again, so this call
            // only repeats the work.
            ResetToOriginalValues();
            Play();
        }
    }

    void Start()
    {
        // Start follows the first OnEnable, so startup calls Play twice, and both calls reach the
        // same state.
        if (_PlayAutomatically)
        {
            Play();
        }
    }

    void Update()
    {
        if(!mPlay)
        {
            return;
        }

        if (mStartDelayCnt < _StartDelay)
        {
            // Delay time is plain seconds, and the frame that completes it does not advance the
            // timer.
            mStartDelayCnt += (_AfftectedByTimeScale) ? (Time.deltaTime) : (Time.unscaledDeltaTime);
            return;
        }

        if (!mIsReverse)
        {
            // With _Duration 4 and a 0.02 s frame the timer grows by 0.005 per frame, so a leg
            // takes 200 such frames.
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
                    // && binds tighter than ||, so this test matches the TWICE one.
                    if ((!mIsReverse && mTimerCnt >= 1 || (mIsReverse && mTimerCnt <= 0)))
                    {
                        if (OnAnimationFinished != null)
                        {
                            OnAnimationFinished();
                        }

                        // Later Updates stop, but the rotation below is still written on this
                        // frame with the overshooting timer.
                        enabled = false;
                    }
                }
                break;
            case ANIM_TYPE.TWICE:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                    {
                        // Started forward, the first end flips to reverse and the second finishes;
                        // after PlayReverse the legs run 1 to 0 and then 0 to 1.
                        if (!mSecondLeg)
                        {
                            mSecondLeg = true;
                            mIsReverse = !mIsReverse;
                        }
                        else
                        {
                            if (OnAnimationFinished != null)
                            {
                                OnAnimationFinished();
                            }
                            enabled = false;
                        }
                    }
                }
                break;
            case ANIM_TYPE.LOOP:
                {
                    if (mTimerCnt >= 1)
                    {
                        // Only forward play wraps, restarting near one frame's worth of time; a
                        // reversed LOOP keeps falling past 0.
                        mTimerCnt = Time.deltaTime;
                    }
                }
                break;
            case ANIM_TYPE.PING_PONG:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                    {
                        mIsReverse = !mIsReverse;
                    }
                }
                break;
        }

        if (!mIsReverse)
        {
            // All three axes share one curve value c: with From (0,0,0), To (0,180,0) and c 0.5
            // the result is (0,90,0).
            transform.localEulerAngles = _FromRotation + (_ToRotation - _FromRotation) * _AnimationData.Evaluate(mTimerCnt);
        }
        else //reverse
        {
            // Algebraically this is From + (To - From) * c, the same as the forward line, so
            // reversal comes only from the timer counting down.
            transform.localEulerAngles = _ToRotation + ((_FromRotation - _ToRotation) - (_FromRotation - _ToRotation) * _AnimationData.Evaluate(mTimerCnt));
        }
    }

    public void Play()
    {
        // The reset clears mPlay, so it must come before mPlay is set.
        ResetToOriginalValues();
        mPlay = true;
    }

    public void PlayReverse()
    {
        mPlay = true;
        mIsReverse = true;
        // The rotation is not snapped; the first Update steps the timer just below 1 and writes
        // the matching angles.
        mTimerCnt = 1;
        mStartDelayCnt = 0;
        mSecondLeg = false;
        enabled = true;
    }

    public void ResetToOriginalValues()
    {
        transform.localEulerAngles = _FromRotation;
        mPlay = false;
        mTimerCnt = 0;
        mStartDelayCnt = 0;
        mSecondLeg = false;
        mIsReverse = false;
        // This also revives a component that a finished run disabled. When it was disabled and
        // auto play is on, the OnEnable this triggers starts playback.
        enabled = true;
    }
}
