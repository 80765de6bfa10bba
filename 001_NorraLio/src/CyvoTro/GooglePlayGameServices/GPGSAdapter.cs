/*
 * Wraps Google Play Games sign-in, leaderboards and achievements behind Unity's Social API. Start
 * activates PlayGamesPlatform so that Social.Active is the Play Games platform; the methods that
 * cast Social.Active to PlayGamesPlatform depend on Start having run. Most calls check
 * Authenicated first and return quietly when the local user is not signed in. One instance is kept
 * across scenes: Awake keeps the first and destroys the game objects of later duplicates.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

namespace CyvoTro.GooglePlayGameServices
{
    public class GPGSAdapter : MonoBehaviour
    {
        private static GPGSAdapter sInstance = null;
       
        public static GPGSAdapter Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = GameObject.FindObjectOfType<GPGSAdapter>() as GPGSAdapter;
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
        // Use this for initialization
        void Start() 
        {
        PlayGamesPlatform.Activate(); 
        }

        // Update is called once per frame
        void Update() {

        }


        public bool Authenicated
        {
            get
            {
                return Social.localUser.authenticated;
            }
        }
        static Action<bool> loginCallback, loginCalled;
        public void Login(bool methodCallback,bool methodCalled)
        {

            // When the user is already signed in nothing runs, so neither flag opens a UI.
            if (!Authenicated)
            {
                // Authentication finishes later, in this callback; the log after this block runs
                // at once and reports the state before sign-in completes.
                Social.localUser.Authenticate((bool success_) =>
                {
                    Debug.Log("---- Authenticate: " + success_);
                    // Only a plain login that still ended unauthenticated counts as a cancel; e.g.
                    // a stored count of 2 becomes 3. Logins that were asked to open a UI
                    // afterwards are never counted.
                    if (!Authenicated && !methodCallback && !methodCalled)
                    {
                        int tempCount = SavedData.GetData(SavedData.INT_PREF.PREF_GOOGLE_PLAYSERVICES_LOGIN_CANCEL);
                        tempCount++;
                        SavedData.StoreData(SavedData.INT_PREF.PREF_GOOGLE_PLAYSERVICES_LOGIN_CANCEL, tempCount);
                    }
                    // The UI requests run whether or not sign-in succeeded. The leaderboard path
                    // goes through GPGSMediator back to ShowLeaderboardUI, which checks
                    // authentication again, while the achievements UI is opened with no check.
                    if (methodCallback)
                    {
                        GPGSMediator.Instance.ShowLeaderBoard();
                    }
                    if (methodCalled)
                    {
                        Social.ShowAchievementsUI();
                    }
                });
            }
            Debug.Log(" Authenicated "+ Authenicated);
        }

        public void Logout()
        {
            if (Authenicated)
            {
                ((PlayGamesPlatform)Social.Active).SignOut();
            }
        }

        public void ShowLeaderboardsUI()
        {
            Debug.Log("ShowLeaderboardsUI");
            if (Authenicated)
            {
                Social.ShowLeaderboardUI();
            }
        }

        public void ShowLeaderboardUI(string leaderboardId_)
        {
            Debug.Log("ShowLeaderboardUI");
            if (Authenicated)
            {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId_);
            }
        }

        /// <summary>
        /// Unlike the other UI methods, this one doesn't check sign-in first.
        /// </summary>
        public void SetDefaultLeaderboardForUI(string leaderboardId_)
        {
            Debug.Log("SetDefaultLeaderboardForUI");
            ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(leaderboardId_);
        }

        public void SubmitLeaderboardScore(string leaderboardId_, long score_)
        {
            Debug.Log("SubmitLeaderboardScore");
            // Scores sent while signed out are dropped, not queued.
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
            Social.ShowAchievementsUI();
        }

        public void UnlockAchievement(string achievementId_)
        {
            if (!Authenicated)
            {
                return;
            }
            // A progress of 100 marks the achievement as fully unlocked in the Social API.
            Social.ReportProgress(achievementId_, 100, (bool success_) =>
            {
                Debug.Log("---- Report Progress: " + success_);
            });
        }
    }
}
