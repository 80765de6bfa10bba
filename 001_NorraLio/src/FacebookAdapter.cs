/*
 * Routes Facebook login, share and logout requests to MainMenu, choosing the path by
 * FB.IsLoggedIn. The login methods do nothing when the user is already logged in. Each share
 * method shares when logged in and otherwise only starts the login that matches its context:
 * level, chapter, birthday or link. One instance survives scene loads, and the first one to wake
 * asks MainMenu to initialize Facebook.
 */
using Facebook.Unity;
using UnityEngine;

public  class FacebookAdapter : MonoBehaviour
{
    private static FacebookAdapter  sInstance = null;

    public static FacebookAdapter Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<FacebookAdapter>() as FacebookAdapter;
                if (sInstance != null)
                {
                    GameObject.DontDestroyOnLoad(sInstance.gameObject);
                }
            }
            return sInstance;
        }
    }

    void Awake()
    {

        if (sInstance == null)
        {
            sInstance = this;
            MonoBehaviour.DontDestroyOnLoad(this);
            // This runs only for the first instance, so init is requested once; MainMenu.Instance
            // must already exist when this Awake runs.
            MainMenu.Instance.CallFBInit();
        }
        else
        {
            if (this != sInstance)
            {
                Destroy(gameObject);
            }
        }
    }

    void Start()
    {
    }

    public  void  FBLogin()
    {
        Debug.Log("FB Login Called");
        

        if (!FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBLogin();
          }
    }

    public void FBLoginCalled()
    {
        
        if (!FB.IsLoggedIn)
        {
            MainMenu.Instance.CalledFBLogin();
        }
    }

    public void CallFBLoginAtLevel()
    {
        if(!FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBLoginAtLevelUp();
        }
    }

    public void CallFBLoginAtChapter()
    {
        if (!FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBLoginAtChapterUp();
        }
    }

    public void CallFBLoginAtBirthDay()
    {
        if (!FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBLoginAtBirthDay();
        }
    }
    public  void  FBSendFriendRequest()
    {
    
    }
    public void UploadPicture()
    {
        FBLogin();
        // This logs the status right after asking for login, so it may still show the earlier
        // value.
        Debug.Log("FB login status : " + FB.IsLoggedIn);

    }

    /// <summary>
    /// When the user is not logged in, Reward_ is not passed on; only the login is started.
    /// </summary>
    public void CalledShareLink(int Reward_)
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBShare(Reward_);
        }
        else
            FBLoginCalled();
    }

    public void FBLogOut()
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBLogout();
        }
    }

    /// <summary>
    /// This falls back to the level-up login rather than FBLoginCalled; the chapter and birthday
    /// variants below pair up the same way.
    /// </summary>
    public void CallFBShareAtLevelUp()
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBshareLevelUp();
        }
        else
            CallFBLoginAtLevel();

    }

    public void CallFBShareChapterUp()
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBShareAtChapterUp();
        }
        else
            CallFBLoginAtChapter();

    }
    public void CallFBShareBirthDay()
    {
        if (FB.IsLoggedIn)
        {
            MainMenu.Instance.CallFBShareAtBirthDay();
        }
        else
            CallFBLoginAtBirthDay();
    }

    private   void  OnApplicationQuit()
    {
     Debug.Log("OnApplicationQuit Quit");
    }
}
