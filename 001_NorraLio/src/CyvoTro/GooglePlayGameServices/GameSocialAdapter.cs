using System;
using UnityEngine;

namespace CyvoTro.GooglePlayGameServices
{
public class GameSocialAdapter : MonoBehaviour
{
    private static GameSocialAdapter sInstance = null;

    public static GameSocialAdapter Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<GameSocialAdapter>() as GameSocialAdapter;
                if (sInstance == null)
                {
                    GameObject obj = new GameObject("GameSocialAdapter");
                    obj.AddComponent<GameSocialAdapter>();
                }
                else
                {
                    GameObject.DontDestroyOnLoad(sInstance.gameObject);
                }
            }
            return sInstance;
        }
    }
    void Awake()
    {
        if (sInstance != null)
        {
            if (this != sInstance)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            sInstance = this;
            MonoBehaviour.DontDestroyOnLoad(this);
        }
    }
    public bool Authenicated
    {
        get
        {
#if UNITY_ANDROID
            return GPGSAdapter.Instance.Authenicated;
#else
            return false;
#endif
        }
    }

    static Action<bool> loginCallback, loginCalled;
    public void Login(bool mathodCallback,bool methodCalled)
    {
        Debug.Log("GPGSAdapter Login Called");
#if UNITY_ANDROID
        GPGSAdapter.Instance.Login(mathodCallback, methodCalled);
#endif
    }

    public void Logout()
    {
        if (Authenicated)
        {
#if UNITY_ANDROID
            GPGSAdapter.Instance.Logout();
#endif
        }
    }

    public void ShowLeaderboardsUI()
    {
        if(Authenicated)
        {
            Social.ShowLeaderboardUI();
            CommonAnalyticAdapter.Instance.LogEventWithParams("MH BT Leaderboard", null);
        }
    }

    public void ShowLeaderboardUI(string leaderboardId_)
    {
#if UNITY_ANDROID
        GPGSAdapter.Instance.ShowLeaderboardUI(leaderboardId_);
#endif
    }

    public void SetDefaultLeaderboardForUI(string leaderboardId_)
    {
#if UNITY_ANDROID
        GPGSAdapter.Instance.SetDefaultLeaderboardForUI(leaderboardId_);
#endif
    }

    public void SubmitLeaderboardScore(string leaderboardId_, long score_)
    {
        if (!Authenicated)
        {
            return;
        }
        Social.ReportScore(score_, leaderboardId_, (bool success_) =>
        {
            Debug.Log("---- ReportScore: " + success_);
        });
    }

    public void ShowAchievementsUI()
    {

        if (!Authenicated)
        {
            return;
        }
        CommonAnalyticAdapter.Instance.LogEventWithParams("MH BT Achievements",null);
        Social.ShowAchievementsUI();
    }

    public void UnlockAchievement(string achievementId_)
    {
        Debug.Log("UnlockAchievement" + achievementId_);
        if (!Authenicated)
        {
            return;
        }
        Social.ReportProgress(achievementId_, 100, (bool success_) =>
        {
            Debug.Log("---- Report Progress: " + success_);
        });
    }
}
}
