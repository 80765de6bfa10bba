/*
 * Animator state behaviour that drives the global Time.timeScale. It applies the start value on
 * entering the state and the end value on exit, and with _Blend set it updates the scale every
 * frame in between.
 */
using UnityEngine;

public class SlowTimeBehaviour : StateMachineBehaviour
{
    [SerializeField]
    private bool _Blend;

    [SerializeField]
    private float _StartTimeScale = 1.0f;
    [SerializeField]
    private float _EndTimeScale = 1.0f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Time.timeScale = _StartTimeScale;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_Blend)
        {
            // The blend starts near 0 regardless of _StartTimeScale. With an end value of 1 it
            // reaches 0.5 halfway through, and on a looping state normalizedTime passes 1, so the
            // scale keeps rising above the end value.
            Time.timeScale = stateInfo.normalizedTime * _EndTimeScale;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Time.timeScale = _EndTimeScale;
    }
}
