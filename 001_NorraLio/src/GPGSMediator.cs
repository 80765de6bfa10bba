/*
 * Keeps one persistent object that opens the game's fixed leaderboard through GPGSAdapter.
 */
using UnityEngine;
using CyvoTro.GooglePlayGameServices;

public  class  GPGSMediator : MonoBehaviour
{

    private static GPGSMediator sInstance = null;

    public  static  GPGSMediator  Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<GPGSMediator>() as GPGSMediator;
                // When no instance exists, a new object is made; AddComponent runs Awake at once,
                // which stores the instance, so the getter returns it.
                if (sInstance == null)
                {
                    GameObject obj = new GameObject("GPGSMediator");
                    obj.AddComponent<GPGSMediator>();
                }
                else
                {
                    MonoBehaviour.DontDestroyOnLoad(sInstance.gameObject);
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
        }
        else
        {
            if (this != sInstance)
            {
                Destroy(gameObject);
            }
        }
    }




    /// <summary>
    /// This goes through GPGSAdapter.ShowLeaderboardUI, so nothing opens unless the user is signed
    /// in.
    /// </summary>
    public void ShowLeaderBoard()
    {
        GPGSAdapter.Instance.ShowLeaderboardUI("CgkI84Ps_-oBEAIQAQ");
    }
}
