using DG.Tweening;
using UnityEngine;

/// <summary>
/// Sits on the menu preview camera. A horizontal drag orbits the camera around the hero, and on
/// the Upgrade screen the camera moves to the focus point of the selected upgrade item.
/// </summary>
public class CharacterRotateOrbit : MonoBehaviour
{
    [SerializeField]
    private ThreeDUIHandler _ThreeDUIHandlerRef;

    /// <summary>
    /// Degrees of orbit per pixel of drag.
    /// </summary>
    [SerializeField]
    private float _RotateSpeed = 0.3f;

    [SerializeField]
    private float _FocusTime = 0.5f;

    private Transform mTarget;
    private Vector3 mLastMousePosition;

    /// <summary>
    /// The hero the camera orbits; nothing orbits until one is set.
    /// </summary>
    public void SetTarget(GameObject target_)
    {
        mTarget = target_.transform;
    }

    /// <summary>
    /// Moves and turns the camera to the focus point of an upgrade item; -1 is the default view.
    /// The focus points exist only on the Upgrade screen.
    /// </summary>
    public void SetCurrentFocuspoint(int index_)
    {
        Transform focusPoint = _ThreeDUIHandlerRef.GetCurrFocuspoint(index_);
        transform.DOMove(focusPoint.position, _FocusTime);
        transform.DORotate(focusPoint.eulerAngles, _FocusTime);
    }

    void Update()
    {
        if (mTarget == null)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            mLastMousePosition = Input.mousePosition;
        }
        else if (Input.GetMouseButton(0))
        {
            float dragX = Input.mousePosition.x - mLastMousePosition.x;
            transform.RotateAround(mTarget.position, Vector3.up, dragX * _RotateSpeed);
            mLastMousePosition = Input.mousePosition;
        }
    }
}
