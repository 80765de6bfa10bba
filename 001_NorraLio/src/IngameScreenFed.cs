/*
 * Keeps the last-awakened instance as a static handle and replays the sibling TweenFedUI alpha
 * tween from its start on request.
 */
using UnityEngine;

public class IngameScreenFed : MonoBehaviour 
{
    private static IngameScreenFed mInstance;
    public static IngameScreenFed Instance
    {
        get { return mInstance; }
    }

    TweenFedUI mTweenFedUI;

    void Awake()
    {
        mInstance = this;
        mTweenFedUI = GetComponent<TweenFedUI>();
    }

    public void PlayFedInFedOut()
    {
        mTweenFedUI.ResetToOriginalValues();
        mTweenFedUI.Play();
    }
}
