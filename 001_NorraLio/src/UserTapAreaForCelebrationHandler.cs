/*
 * Positions a UI tap area over a world point and, when tapped, tells a stored handler object to
 * enter celebration final mode. SetPos must run before NotifyHandler, since it stores the handler
 * that NotifyHandler messages. The last instance to wake is reachable through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserTapAreaForCelebrationHandler : MonoBehaviour
{
    public static UserTapAreaForCelebrationHandler Instance;

    private RectTransform mRectTrans;
    private Vector2 mViewportPosition = Vector2.zero;
    private Vector2 mWorldObject_ScreenPosition = Vector2.zero;
    private Vector3 mScreenPoint;
    private RectTransform mCanvas;
    private GameObject mMsgHandler;

    Vector2 mScreenCenter;

    List<SoundManager.VOICEOVER> mFunnyElementSoundList = new List<SoundManager.VOICEOVER>
    {
        SoundManager.VOICEOVER.Funny_Element_1,
        SoundManager.VOICEOVER.Funny_Element_2,
        SoundManager.VOICEOVER.Funny_Element_3,
        SoundManager.VOICEOVER.Funny_Element_4,
        SoundManager.VOICEOVER.Funny_Element_5,
        SoundManager.VOICEOVER.Funny_Element_6
    };

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        mRectTrans = GetComponent<RectTransform>();
        mCanvas = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        mScreenCenter.x = Screen.width / 2f;
        mScreenCenter.y = Screen.height / 2f;
    }
    
    void Update()
    {

    }

    public void SetPos(Vector3 targetPos_, Camera targetCam_, GameObject msgHandler_)
    {
        mMsgHandler = msgHandler_;

        mViewportPosition = targetCam_.WorldToViewportPoint(targetPos_); // used to get the RectTransform's anchored position
        // Viewport coordinates run from 0 to 1 starting at the bottom left. Subtracting half the
        // canvas size makes them relative to the canvas center; for example, viewport 0.75 on a
        // 1000-wide canvas gives x = 250. This lines up when the tap area is anchored at the
        // canvas center.
        mWorldObject_ScreenPosition.x = (mViewportPosition.x * mCanvas.sizeDelta.x) - (mCanvas.sizeDelta.x * 0.5f);
        mWorldObject_ScreenPosition.y = (mViewportPosition.y * mCanvas.sizeDelta.y) - (mCanvas.sizeDelta.y * 0.5f);
        mRectTrans.anchoredPosition = mWorldObject_ScreenPosition;
    }

    public void NotifyHandler()
    {
        // Outside first-time-user missions, a random one of the six voice-over clips also plays.
        // The tap area then hides itself.
        mMsgHandler.SendMessage("GoToCelebrationFinalMode");

        if(!ChapterDBManager.Instance.ISFTUEMission())
            PlayFunnyElementSound();

        gameObject.SetActive(false);
    }

    private void PlayFunnyElementSound()
    {
        int r = UnityEngine.Random.Range(0, mFunnyElementSoundList.Count);
        SoundManager.Instance.PlayVoiceOverSound(mFunnyElementSoundList[r], false, 1f);
    }
}
