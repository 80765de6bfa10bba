using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The game's Facebook side, kept across scenes: starts the SDK, logs the player in and out, and
/// shares the game's link at mission win, level up, chapter unlock and on the birthday.
/// FacebookAdapter forwards each call here, choosing login or share by the login state.
/// </summary>
public class MainMenu : MenuBase
{
    private static MainMenu sInstance = null;

    /// <summary>
    /// Finds the scene's instance if Awake has not registered one; null when none exists.
    /// </summary>
    public static MainMenu Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<MainMenu>();
                if (sInstance != null)
                {
                    GameObject.DontDestroyOnLoad(sInstance.gameObject);
                }
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Whether the home screen shows its Facebook login button: set once the SDK has started, and
    /// true from then on whenever the player is not logged in.
    /// </summary>
    [HideInInspector]
    public bool ActivateFbBtn;

    /// <summary>
    /// The link every share posts: the game's store page.
    /// </summary>
    private static Uri GameLink
    {
        get { return new Uri("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier); }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            MonoBehaviour.DontDestroyOnLoad(this);
        }
        else if (this != sInstance)
        {
            Destroy(gameObject);
        }
    }

    public void CallFBInit()
    {
        FB.Init(OnInitComplete);
    }

    private void OnInitComplete()
    {
        ActivateFbBtn = !FB.IsLoggedIn;
    }

    public void CallFBLogin()
    {
        LogIn(null);
    }

    /// <summary>
    /// The login a mission-win share starts when logged out; the share itself waits for the
    /// player to press it again.
    /// </summary>
    public void CalledFBLogin()
    {
        LogIn(null);
    }

    /// <summary>
    /// The login a level-up share starts when logged out; the share follows once logged in. The
    /// chapter and birthday logins below do the same for their shares.
    /// </summary>
    public void CallFBLoginAtLevelUp()
    {
        LogIn(CallFBshareLevelUp);
    }

    public void CallFBLoginAtChapterUp()
    {
        LogIn(CallFBShareAtChapterUp);
    }

    public void CallFBLoginAtBirthDay()
    {
        LogIn(CallFBShareAtBirthDay);
    }

    private void LogIn(Action onLoggedIn_)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, (ILoginResult result_) =>
        {
            ActivateFbBtn = !FB.IsLoggedIn;
            Debug.Log("FB login: " + (FB.IsLoggedIn ? "logged in" : result_.Error));
            if (FB.IsLoggedIn && onLoggedIn_ != null)
            {
                onLoggedIn_();
            }
        });
    }

    public void CallFBLogout()
    {
        FB.LogOut();
        ActivateFbBtn = true;
    }

    /// <summary>
    /// Shares the mission-win link. Once the share has gone through, the reward is granted as
    /// coins and OnShareCompletedEvent is raised; a cancelled or failed share grants nothing.
    /// </summary>
    public void CallFBShare(int reward_)
    {
        FB.ShareLink(GameLink, "Mission won", "I just won a mission. Can you beat it?", null, (IShareResult result_) =>
        {
            if (Shared(result_))
            {
                CurrencyManager.Instance.incrementInGameCurrency(reward_);
                ShareCompleted();
            }
        });
    }

    public void CallFBshareLevelUp()
    {
        Share("Level up", "I just reached a new level!");
    }

    public void CallFBShareAtChapterUp()
    {
        Share("Chapter unlocked", "I just unlocked a new chapter!");
    }

    public void CallFBShareAtBirthDay()
    {
        Share("Happy birthday", "Wishing a very happy birthday!");
    }

    /// <summary>
    /// The level-up, chapter and birthday shares carry no reward.
    /// </summary>
    private void Share(string title_, string description_)
    {
        FB.ShareLink(GameLink, title_, description_, null, (IShareResult result_) =>
        {
            Debug.Log("FB share " + title_ + ": " + (Shared(result_) ? "posted" : "not posted"));
        });
    }

    private static bool Shared(IShareResult result_)
    {
        return string.IsNullOrEmpty(result_.Error) && !result_.Cancelled;
    }
}
