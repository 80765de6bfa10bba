/*
 * Animates an object's local x and y rotation between two Euler angles over a normalized timer.
 * Each axis takes its easing from a curve picked at random out of its own list, while the z
 * rotation is carried over from the transform. After an optional start delay, Update moves
 * mTimerCnt from 0 toward 1, or from 1 toward 0 when reversed. At each end, the animation type
 * decides whether to stop, turn back once, wrap or bounce. Play and PlayReverse set the shared
 * counters and flags that Update reads, and ResetToOriginalValues also snaps the rotation to the
 * start and draws new curves.
 */
using UnityEngine;

public class TweenCameraBreadth : MonoBehaviour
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
    /// Invoked only when a ONCE run ends or when the second leg of a TWICE run ends; LOOP and
    /// PING_PONG never call it.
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
    /// Each array needs at least one curve, because Update indexes the entry chosen by
    /// Random.Range, which returns 0 to Length - 1.
    /// </summary>
    [SerializeField] AnimationCurve[] _AnimationDataX;
    [SerializeField] AnimationCurve[] _AnimationDataY;

    public Vector3 ToRotation {
        get { return _ToRotation; }
        set { _ToRotation = value; }
    }

    /// <summary>
    /// Normalized progress where 0 maps to _FromRotation and 1 to _ToRotation; it can pass either
    /// end by up to one frame's step before the switch reacts.
    /// </summary>
    float mTimerCnt = 0;
    Vector3 mModifiedRot = Vector3.zero;

    float mStartDelayCnt = 0;
    bool mIsReverse = false;
    bool mPlay = false;
    bool mSecondLeg = false;

    int currIndexX;
    int currIndexY;

    void OnEnable()
    {
        // Re-enabling with auto play restarts from the start; Play resets again, so the extra call
        // repeats the same work.
        if (_PlayAutomatically)
        {
            ResetToOriginalValues();
            Play();
        }
    }

    void Start()
    {
        // Start runs after the first OnEnable, so at startup Play is called twice, and both calls
        // reset to the same state.
        if (_PlayAutomatically)
        {
            Play();
        }
    }

    void Update()
    {
        if (!mPlay)
        {
            return;
        }

        // The delay counts plain seconds, not normalized time, and the frame that completes it
        // does not move the timer.
        if (mStartDelayCnt < _StartDelay)
        {
            mStartDelayCnt += (_AfftectedByTimeScale) ? (Time.deltaTime) : (Time.unscaledDeltaTime);
            return;
        }

        if (!mIsReverse)
        {
            // Dividing by _Duration turns seconds into a fraction of a leg: with _Duration 2 and a
            // 0.5 s frame the timer grows by 0.25. A _Duration of 0 gives an infinite step, so the
            // leg ends on the first frame after the delay.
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
                        {
                            OnAnimationFinished();
                        }

                        // Disabling stops later Updates, but this frame still writes the rotation
                        // below using the overshooting timer.
                        enabled = false;
                    }
                }
                break;
            case ANIM_TYPE.TWICE:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                    {
                        // Started forward, the first leg runs 0 to 1 and flips to reverse, then
                        // the second runs back to 0 and finishes; after PlayReverse the legs go
                        // the other way.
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
                        // Only the upward crossing of 1 wraps, restarting at about one frame's
                        // time with fresh curves for each axis; a reversed LOOP never wraps.
                        mTimerCnt = Time.deltaTime;
                        currIndexX = Random.Range(0, _AnimationDataX.Length);
                        currIndexY = Random.Range(0, _AnimationDataY.Length);
                    }
                }
                break;
            case ANIM_TYPE.PING_PONG:
                {
                    if ((!mIsReverse && mTimerCnt >= 1) || (mIsReverse && mTimerCnt <= 0))
                    {
                        mIsReverse = !mIsReverse;
                        // Each bounce draws new curves, so successive legs can ease differently.
                        currIndexX = Random.Range(0, _AnimationDataX.Length);
                        currIndexY = Random.Range(0, _AnimationDataY.Length);
                    }
                }
                break;
        }

        mModifiedRot.x = 0;
        mModifiedRot.y = 0;

        if (!mIsReverse)
        {
            mModifiedRot.x = _FromRotation.x + (_ToRotation.x - _FromRotation.x) * _AnimationDataX[currIndexX].Evaluate(mTimerCnt);
            mModifiedRot.y = _FromRotation.y + (_ToRotation.y - _FromRotation.y) * _AnimationDataY[currIndexY].Evaluate(mTimerCnt);
        }
        else //reverse
        {
            // To + (From - To) - (From - To) * c equals From + (To - From) * c, the forward
            // formula, so direction comes only from the falling timer. With From 0, To 90 and c
            // 0.25, both branches give 22.5.
            mModifiedRot.x = _ToRotation.x + ((_FromRotation.x - _ToRotation.x) - (_FromRotation.x - _ToRotation.x) * _AnimationDataX[currIndexX].Evaluate(mTimerCnt));
            mModifiedRot.y = _ToRotation.y + ((_FromRotation.y - _ToRotation.y) - (_FromRotation.y - _ToRotation.y) * _AnimationDataY[currIndexY].Evaluate(mTimerCnt));
        }

        // z is copied back from the transform, so it keeps whatever value was last set, for
        // example by ResetToOriginalValues.
        mModifiedRot.z = transform.localEulerAngles.z;
        transform.localEulerAngles = mModifiedRot;

    }

    public void Play()
    {
        // The reset clears mPlay, so it has to run before mPlay is set here.
        ResetToOriginalValues();
        mPlay = true;
    }

    public void PlayReverse()
    {
        // Unlike Play, this neither snaps the rotation nor redraws curves; the next Update steps
        // the timer just below 1.
        mPlay = true;
        mIsReverse = true;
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
        mIsReverse = false;
        mSecondLeg = false;
        // This also revives a component that a finished ONCE or TWICE run turned off. If the
        // component was disabled and auto play is on, the OnEnable triggered here starts it
        // playing.
        enabled = true;

        // New curves are drawn on every reset, so each Play can ease differently.
        currIndexX = Random.Range(0, _AnimationDataX.Length);
        currIndexY = Random.Range(0, _AnimationDataY.Length);
    }
}
