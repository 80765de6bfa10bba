/*
 * Broadcasts start-screen camera events through a static delegate. SetCamera sends Start, and
 * HideCamera sends End and then deactivates this object; with no subscribers, nothing is sent.
 */
using UnityEngine;
using DG.Tweening;

public class StartScreenCamera : MonoBehaviour 
{
    // reference from start menu
    public static CameraStartEventDelegate OnCameraStartEvent;

    public enum CamState
    {
        Start = 0,
        End = 1,
    }

    public void SetCamera()
    {
        if (OnCameraStartEvent != null)
            OnCameraStartEvent(CamState.Start);
    }

    public void HideCamera()
    {
        if (OnCameraStartEvent != null)
            OnCameraStartEvent(CamState.End);

        gameObject.SetActive(false);
    }

    public delegate void CameraStartEventDelegate(CamState state_);
}
