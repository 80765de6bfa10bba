/*
 * Connects the Pokkt rewarded-video SDK to the game's rewards, popups, sound and analytics,
 * through one MonoBehaviour singleton. Awake keeps a single instance, subscribes to the SDK's
 * static dispatcher events once, and starts init. Init waits for the reachability verifier to
 * report a verified connection, retries every 3 seconds until the SDK reports ready, and then
 * caches the rewarded ad and checks availability for two screens. Each Show method records one
 * pending request and its screen name, then asks for availability; OnAdAvailability shows the ad
 * when the matching answer arrives. OnAdCompleted picks the reward from the config's screen name,
 * and sound is muted while an ad plays.
 */
using UnityEngine;
using System.Collections;
using NorraLio.Popup;
using TargetPractice;
using System.Collections.Generic;
using CyvoTro.BuildPipeline;
using Pokkt;
using System;

public class PokktAdapter : MonoBehaviour
{
	/// <summary>
	/// Set by ShowRewardedAdAtMission and paid as in-game currency when a DemoScreen1 ad completes.
	/// It keeps its last value between calls.
	/// </summary>
	private int rewardAdShow;
	/// <summary>
	/// Found lazily with FindObjectOfType by InitPokkt and CacheRewardedAd, then reused.
	/// </summary>
	private InternetReachabilityVerifier internetcheck;
	#region Singleton
	private static PokktAdapter sInstance;

	/// <summary>
	/// The <c>PokktAdapter</c> singleton instance.
	/// </summary>
	public static PokktAdapter Instance
	{
		// On first access this searches the scene, and the result can be null if no PokktAdapter
		// exists yet. Awake also assigns sInstance, whichever of the two runs first.
		get
		{
			// Instance required for the first time, we look for it
			if (sInstance == null)
			{
				sInstance = GameObject.FindObjectOfType<PokktAdapter>();

				// Between two scenes, we move the object into 'DontDestroyOnLoad'
				// to be sure we keep the same instance during the all game
				if (sInstance != null)
				{
					DontDestroyOnLoad(sInstance.gameObject);
				}
			}
			// Return the instance
			return sInstance;
		}
	}


	/// <summary>
	/// Clearing the reference makes the next Instance access search the scene again.
	/// </summary>
	public static void DestroyInstance()
	{
		Destroy(sInstance.gameObject);
		sInstance = null;
	}
	#endregion

	/// <summary>
	/// The same config is passed to PokktManager.InitPokkt on every init attempt, including
	/// retries.
	/// </summary>
	public static readonly PokktConfig Config = new PokktConfig
    {
        ApplicationId = "YOUR_POKKT_APPLICATION_ID",
        SecurityKey = "YOUR_POKKT_SECURITY_KEY",
		ThirdPartyUserId = "123456"
    };


	/// <summary>
	/// Written only by OnPokktInitialised. InitPokkt and InitRetry read it to stop repeated init.
	/// </summary>
	public bool IsPokktinitialized
	{
		get;
		set;
	}

	void Start()
	{

	}

	/// <summary>
	/// A duplicate adapter destroys itself and returns before subscribing or initializing, so only
	/// the kept instance reaches the code below.
	/// </summary>
	void Awake()
	{
		if (sInstance != null)
		{
			if (this != sInstance)
			{
				Destroy(this.gameObject);
				return;
			}
		}
		else
		{
			sInstance = this;
			DontDestroyOnLoad(this);
		}

		// The flag is static, so the SDK events are subscribed once per run, even if a later
		// instance replaces this one. The delegates stay bound to the instance that subscribed
		// them.
		if (!_listenerAttached)
		{
			PokktManager.Dispatcher.AdAvailabilityEvent += OnAdAvailability;
			PokktManager.Dispatcher.AdCachingCompletedEvent += OnAdCached;
			PokktManager.Dispatcher.AdCachingFailedEvent += OnAdCachingFailed;
			PokktManager.Dispatcher.AdDisplayedEvent += OnAdDisplayed;
			PokktManager.Dispatcher.AdSkippedEvent += OnAdSkipped;
			PokktManager.Dispatcher.AdCompletedEvent += OnAdCompleted;
			PokktManager.Dispatcher.AdClosedEvent += OnAdClosed;
			PokktManager.Dispatcher.AdGratifiedEvent += OnAdGratified;
			_listenerAttached = true;
        }

		// Runs on every Awake that survives the duplicate check. The IsPokktinitialized guard
		// inside InitPokkt stops a second init.
		InitPokkt();
	}

	public void ExportLog()
	{
		PokktManager.ExportLog();
	}

    public delegate void AdCompleted();
    /// <summary>
    /// Static callback that OnAdCompleted invokes for a completed DemoScreen1 ad, just before the
    /// mission currency is credited.
    /// </summary>
    public static AdCompleted OnAdCompletedEvent;

    //for mission result rewarded ad event
    [HideInInspector]
    public bool mMissionWinRewardAdAvailibility;
    #region Init
    /// <summary>
    /// Counts cache retries made by CacheAdsifFailed, capped at 5. It resets to 0 only when an ad
    /// caches successfully.
    /// </summary>
    private int cacheRetryCounter = 0;
	#endregion

	#region Callbacks
	private void OnAdAvailability(AdConfig adConfig, bool isAvailable)
	{
		// Only an available rewarded config for the requested screen triggers a show. The request
		// flag is cleared once that screen reports so the next Show* call can go through. While it
		// stays true, every Show* method does nothing.
		if (_rewardedAdShowRequested == true && adConfig.IsRewarded == true && adConfig.ScreenName == _rewardedAdScreenName)
		{
			if (isAvailable)
			{
				PokktManager.ShowAd(adConfig);
			}
			_rewardedAdShowRequested = false;
		}

		// This runs for every availability report, whether or not a show request is pending.
		HandleMissionWinAddAvailbility(adConfig,isAvailable);
	}

	/// <summary>
	/// Reacts only to DemoScreen1 configs and ignores every other screen.
	/// </summary>
	private void HandleMissionWinAddAvailbility(AdConfig adConfig_,bool isAvailable_)
	{
		if(adConfig_.ScreenName == "DemoScreen1")
		{
			mMissionWinRewardAdAvailibility = isAvailable_;
		}
	}
	/// <summary>
	/// The answer comes back through OnAdAvailability. If a show request for DemoScreen1 is pending
	/// at that moment, this same answer also shows the ad and clears the request.
	/// </summary>
	private void InitAddAvailiBilityWinScreen()
	{
		AdConfig adConfig = GetAdConfigForScreen("DemoScreen1");
		adConfig.IsRewarded = true;
		PokktManager.CheckAdAvailability( adConfig );
	}

	/// <summary>
	/// Reacts only to DemoScreen2, but writes the same field as the DemoScreen1 handler.
	/// </summary>
	private void HandleMissionResultAddAvailbility(AdConfig adConfig_,bool isAvailable_)
	{
		if(adConfig_.ScreenName == "DemoScreen2")
		{
			mMissionWinRewardAdAvailibility = isAvailable_;
		}
	}
	private void InitAddAvailiBilityResultScreen()
	{
		AdConfig adConfig = GetAdConfigForScreen("DemoScreen2");
		adConfig.IsRewarded = true;
		PokktManager.CheckAdAvailability( adConfig );
	}

	/// <summary>
	/// Popup result callback. Options 1 and -1 hide the popup, and any other option does nothing.
	/// </summary>
	public void ResultNoInternet(int _Options)
    {
		if(_Options == 1 || _Options == -1)
        {
			PopupManager.Instance.HidePopup();
		}
	}


	
	/// <summary>
	/// Both handlers filter by screen name, so only the field for the cached screen changes.
	/// Resetting the counter gives the next failure a fresh 5 retries.
	/// </summary>
	private void OnAdCached(AdConfig adConfig, float vc)
	{
		cacheRetryCounter = 0;
		HandleMissionWinAddAvailbility(adConfig,true);
		HandleMissionResultAddAvailbility(adConfig,true);
	}



    /// <summary>
    /// Marks the failed screen unavailable, then schedules a retry that CacheAdsifFailed counts
    /// against its limit.
    /// </summary>
    private void OnAdCachingFailed(AdConfig adConfig, string message)
    {
	   HandleMissionWinAddAvailbility(adConfig,false);
	   HandleMissionResultAddAvailbility(adConfig,false);
		Debug.Log("OnAdCachingFailed>>>>>>>>>>>>>>>");
		StartCoroutine(CacheAdsifFailed());
    }

    /// <summary>
    /// Sound is muted for playback. OnAdSkipped, OnAdClosed and OnAdCompleted unmute it.
    /// </summary>
    private void OnAdDisplayed(AdConfig adConfig)
    {
		SoundManager.Instance.MuteSound();
	}

	/// <summary>
	/// The HUD refresh is done only while the state machine is in the HUD state, so power-up counts
	/// changed on other screens show up the next time the HUD updates itself.
	/// </summary>
	public void UpdateHudAboutPowerup()
	{
		if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.HUD)
		{
			GameObject.FindObjectOfType<InGameHudManager>().UpdatePowerButtonTextData();
		}
	}

	/// <summary>
	/// The config's screen name picks the reward branch, and each Show method asks for a different
	/// screen. A screen name that matches no branch pays nothing, but the ad is still re-cached at
	/// the end.
	/// </summary>
	private void OnAdCompleted(AdConfig adConfig)
	{
		SoundManager.Instance.UnMuteSound();

		// Pays 1 premium currency and shows a popup whose result handler may then open the
		// birthday popup.
		if (adConfig.ScreenName == "DemoScreen4")
		{
			CurrencyManager.Instance.incrementPremiumCurrency(1);
			GiftDimondCollectedPopup popup = PopupManager.Instance.ShowPopup("PfGiftDimondCollected", ResultGiftDimondCollectedPopup, true) as GiftDimondCollectedPopup;
			popup.Gift(1);
			CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift",
				new Dictionary<string, object>() {
					{"Pop_Up","Diamond"},
					{"Action","Watch video Success"},
					{"Reward","Diamond"},
					{"Amount",1},
				}
			);
		}
		else if (adConfig.ScreenName == "DemoScreen1")
		{
			// Credits whatever amount the last ShowRewardedAdAtMission call stored. For example,
			// ShowRewardedAdAtMission(50) followed by completion adds 50.
			OnAdCompletedEvent();
            CurrencyManager.Instance.incrementInGameCurrency(rewardAdShow);

        }
        else if (adConfig.ScreenName == "DemoScreen3")
        {
            // DemoScreen3, 5 and 6 each add 3 energy and show the same popup. They differ only in
            // the analytics event name.
            EnergyManager.Instance.incrementEnenrgyAtReward(3);
            EnergyCollectedPopup popup = PopupManager.Instance.ShowPopup("PfEnergyCollected", ResultEnergyCollectedPopup, true) as EnergyCollectedPopup;
            popup.Energy(3);
			CommonAnalyticAdapter.Instance.LogEventWithParams("MS PP Energy",
				new Dictionary<string, object>() {
					{"Action","Watch video Success"},
					{"Reward",3},
					{"XP",XPManager.Instance.CurrentXP},
					{"Level",XPManager.Instance.GetLevelNo()},
					{"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
				}
			);
        }
        else if (adConfig.ScreenName == "DemoScreen5")
        {
            EnergyManager.Instance.incrementEnenrgyAtReward(3);
            EnergyCollectedPopup popup = PopupManager.Instance.ShowPopup("PfEnergyCollected", ResultEnergyCollectedPopup, true) as EnergyCollectedPopup;
            popup.Energy(3);
			CommonAnalyticAdapter.Instance.LogEventWithParams("GP PP Energy",
				new Dictionary<string, object>() {
					{"Action","Watch video Success"},
					{"Reward",3},
					{"XP",XPManager.Instance.CurrentXP},
					{"Level",XPManager.Instance.GetLevelNo()},
					{"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
				}
			);
        }
        else if (adConfig.ScreenName == "DemoScreen6")
        {
            EnergyManager.Instance.incrementEnenrgyAtReward(3);
            EnergyCollectedPopup popup = PopupManager.Instance.ShowPopup("PfEnergyCollected", ResultEnergyCollectedPopup, true) as EnergyCollectedPopup;
            popup.Energy(3);
			CommonAnalyticAdapter.Instance.LogEventWithParams("GF PP Energy",
				new Dictionary<string, object>() {
					{"Action","Watch video Success"},
					{"Reward",3},
					{"XP",XPManager.Instance.CurrentXP},
					{"Level",XPManager.Instance.GetLevelNo()},
					{"Account_Balance",CurrencyManager.Instance.PremiumCurrency}
				}
			);
        }
		else if (adConfig.ScreenName == "DemoScreen7")
		{
			// The null check means a completion while no GameManager exists grants nothing for
			// this screen.
			if (GameManager.Instance != null)
				GameManager.Instance.OnSuccessfullAdWatch();
		}
		else if (adConfig.ScreenName == "DemoScreen2")
        {
            // UISecondHome.RandPowerGiftPopup picks the power-up. Values 1 to 4 each add one to
            // their saved count, and any other value sets no gift type and changes no count.
            GiftPowerCollectedPopup popup = PopupManager.Instance.ShowPopup("PfGiftPowerCollected", ResultCollectedPowerUP, false) as GiftPowerCollectedPopup;
            if (UISecondHome.RandPowerGiftPopup == 1)
            {
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Pricision);
                // Reads the saved count, adds one and writes it back. For example, a stored 2
                // becomes 3.
                SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_PRECISION, SavedData.GetData(SavedData.INT_PREF.PREF_POWER_PRECISION) + 1);
				UpdateHudAboutPowerup();
				CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift",
					new Dictionary<string, object>() {
						{"Pop_Up","PowerUp"},
						{"Action","Watch video success"},
						{"Reward","Precision"},
						{"Amount",1},
					}
				);
			}
			else if (UISecondHome.RandPowerGiftPopup == 2)
            {
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Target);
                SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_TARGET, SavedData.GetData(SavedData.INT_PREF.PREF_POWER_TARGET) + 1);
				UpdateHudAboutPowerup();
				CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift",
					new Dictionary<string, object>() {
						{"Pop_Up","PowerUp"},
						{"Action","Watch video success"},
						{"Reward","Target"},
						{"Amount",1},
					}
				);
			}
			else if (UISecondHome.RandPowerGiftPopup == 3)
            {
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.Reload);
                SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_RELOAD, SavedData.GetData(SavedData.INT_PREF.PREF_POWER_RELOAD) + 1);
				UpdateHudAboutPowerup();
				CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift",
					new Dictionary<string, object>() {
						{"Pop_Up","PowerUp"},
						{"Action","Watch video success"},
						{"Reward","Reload"},
						{"Amount",1},
					}
				);
			}
			else if (UISecondHome.RandPowerGiftPopup == 4)
            {
                popup.SetBonusGift(BonusPowerGiftPopup.EnumBonusGift.SlowTime);
                SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_SLOWTIME, SavedData.GetData(SavedData.INT_PREF.PREF_POWER_SLOWTIME) + 1);
				UpdateHudAboutPowerup();
				CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift",
					new Dictionary<string, object>() {
						{"Pop_Up","PowerUp"},
						{"Action","Watch video success"},
						{"Reward","SlowTime"},
						{"Amount",1},
					}
				);
			}
            // Runs for every RandPowerGiftPopup value, including those that matched no branch
            // above.
            popup.Gift(1);
		}
		// Re-caching follows every completion. CacheRewardedAd caches only the DemoScreen1 config
		// and refreshes availability for DemoScreen1 and DemoScreen2.
		CacheRewardedAd();
	}
	/// <summary>
	/// Hides the popup only for option 1.
	/// </summary>
	public void ResultCollectedPowerUP(int _Option)
	{
		if (_Option == 1)
		{
			PopupManager.Instance.HidePopup();
		}
	}
	public void ResultEnergyCollectedPopup(int _Option)
    {
		if(_Option == 1)
        {
			PopupManager.Instance.HidePopup();
        }
    }

	/// <summary>
	/// The birthday popup opens only after the diamond popup is dismissed and only while the saved
	/// flag is 1. ShowBirthdayPopup then sets the flag to 0, so it opens once.
	/// </summary>
	private void ResultGiftDimondCollectedPopup(int _Option)
	{
		if (_Option == 1)
		{
			PopupManager.Instance.HidePopup();
			if (SavedData.GetData(SavedData.INT_PREF.PREF_BIRTHDAY) == 1)
			{
				ShowBirthdayPopup();
			}
		}
	}

	private void OnAdSkipped(AdConfig adConfig)
	{
		SoundManager.Instance.UnMuteSound();
	}

	private void OnAdClosed(AdConfig adConfig, bool backPress)
	{
		SoundManager.Instance.UnMuteSound();
	}

	private void OnAdGratified(AdConfig adConfig, float reward)
	{
	}
	#endregion

	#region Init
	/// <summary>
	/// Check internet Connnectivity with MonoBehaviour
	/// </summary>
	public void InitPokkt()
	{
        if (internetcheck == null)
        {
            internetcheck = (InternetReachabilityVerifier)FindObjectOfType(typeof(InternetReachabilityVerifier));
        }

        if (internetcheck.status == InternetReachabilityVerifier.Status.NetVerified)
        {
            if (IsPokktinitialized)
            {
                return;
            }
            // The init handler is removed before it is added, so only one stays attached. A
            // failed init then retries through InitRetry.
            PokktManager.Dispatcher.PokktInitialisedEvent -= OnPokktInitialised;
            PokktManager.Dispatcher.PokktInitialisedEvent += OnPokktInitialised;
            PokktManager.InitPokkt(Config);
        }
        else
        {
            StartCoroutine(InitRetry());
        }
    }
	/// <summary>
	/// On success the rewarded ad is cached at once. On failure the same 3-second retry runs as
	/// when offline.
	/// </summary>
	private void OnPokktInitialised(bool isReady)
	{
		IsPokktinitialized = isReady;

		if (isReady)
		{
			CacheRewardedAd();
		}
		else
		{
			StartCoroutine(InitRetry());
		}
	}
	/// <summary>
	/// Init Retry .. will call Init PokktManager with Config after 3 seconds
	/// </summary>
	/// <returns>The retry.</returns>
	private IEnumerator InitRetry()
	{
		// The flag is checked again after the wait, so an init that succeeded during the delay
		// ends the retry chain.
		yield return new WaitForSeconds(3.0f);
		if (!IsPokktinitialized)
		{
			InitPokkt();
		}
	}
	#endregion

	#region CacheAd
	/// <summary>
	/// Only the DemoScreen1 config is cached, but availability is then checked for both DemoScreen1
	/// and DemoScreen2.
	/// </summary>
	private void CacheRewardedAd()
	{
        if (internetcheck == null)
        {
            internetcheck = (InternetReachabilityVerifier)FindObjectOfType(typeof(InternetReachabilityVerifier));
        }

        if (internetcheck.status == InternetReachabilityVerifier.Status.NetVerified)
        {
            AdConfig adConfig = GetAdConfigForScreen("DemoScreen1");
            adConfig.IsRewarded = true;
            PokktManager.CacheAd(adConfig);
			InitAddAvailiBilityWinScreen();
			InitAddAvailiBilityResultScreen();
		}
        else
        {
            // The offline path uses the counted retry, so repeated offline calls stop after 5
            // attempts until a successful cache resets the counter.
            StartCoroutine(CacheAdsifFailed());
        }
    }
	
	private IEnumerator CacheAdsifFailed()
	{
        // With the cap at 5, a run of failures makes at most 5 delayed attempts, each 3 seconds
        // after the failure before it. The counter is not cleared by later calls to
        // CacheRewardedAd.
        yield return  new WaitForSeconds(3.0f);
		if (cacheRetryCounter < 5)
		{
			cacheRetryCounter++;
			CacheRewardedAd();
		}
	}

	#endregion

	#region Show Ad
	/// <summary>
	/// One pending request is shared by all Show methods. A request for one screen blocks requests
	/// for every other screen until its availability answer arrives.
	/// </summary>
	bool _rewardedAdShowRequested;
	string _rewardedAdScreenName;

	/// <summary>
	/// Try to show a Rewarded ad.
	/// </summary>
	public void ShowRewardedAd()
	{
		// Asks for DemoScreen2, whose completion grants the power-up gift.
		try
		{
			if (_rewardedAdShowRequested == false)
			{
                _rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen2");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds showing error:" + e);
		}
	}

	//For Menu GiftDimond
	public void ShowRewardDimondAd()
	{
		// Asks for DemoScreen4, whose completion grants 1 premium currency.
		try
		{
			if (_rewardedAdShowRequested == false)
			{
				_rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen4");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds showing error:" + e);
		}
	}
	public void ShowRewardedAdAtMission(int reward_)
	{

		// The amount is stored before the pending check, so a call that is ignored because a
		// request is pending still changes the amount that will be paid.
		rewardAdShow = reward_;
		try
		{
			if (_rewardedAdShowRequested == false)
			{
				_rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen1");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds Showing error:" + e);
		}

	}

	public void ShowRewardedGPAdAtEnergy()
    {
		// Asks for DemoScreen5, which pays 3 energy and logs the "GP" event.
		try
		{
			if (_rewardedAdShowRequested == false)
			{
				_rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen5");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds Showing error:" + e);
		}
	}
	
	public void ShowRewardedGFAdAtEnergy()
    {
		// Asks for DemoScreen6, which pays 3 energy and logs the "GF" event.
		try
		{
			if (_rewardedAdShowRequested == false)
			{
				_rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen6");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds Showing error:" + e);
		}
	}
	
	public void ShowRewardedMSAdAtEnergy()
    {
		// Asks for DemoScreen3. GetAdConfigForScreen reaches that config through its fallback
		// branch.
		try
		{
			if (_rewardedAdShowRequested == false)
			{
				_rewardedAdShowRequested = true;
				Debug.Log("checking for any available rewarded-ad...");
				AdConfig adConfig = GetAdConfigForScreen("DemoScreen3");
				_rewardedAdScreenName = adConfig.ScreenName;
				adConfig.IsRewarded = true;
				PokktManager.CheckAdAvailability(adConfig);
			}
		}
		catch (Exception e)
		{
			Debug.Log("PokktAds Showing error:" + e);
		}
	}

    public void ShowRewardedAdAtMiniGame()
    {
        // Asks for DemoScreen7, whose completion calls GameManager.OnSuccessfullAdWatch.
        try
        {
            if (_rewardedAdShowRequested == false)
            {
                _rewardedAdShowRequested = true;
                Debug.Log("checking for any available rewarded-ad...");
                AdConfig adConfig = GetAdConfigForScreen("DemoScreen7");
                _rewardedAdScreenName = adConfig.ScreenName;
                adConfig.IsRewarded = true;
                PokktManager.CheckAdAvailability(adConfig);
            }
        }
        catch (Exception e)
        {
            Debug.Log("PokktAds showing error:" + e);
        }
    }
    #endregion
    /// <summary>
    /// Static, so it outlives a destroyed instance. Awake reads it to subscribe the SDK events only
    /// once.
    /// </summary>
    private static bool _listenerAttached;
	/// <summary>
	/// Function to return a config object to support multiple screens depending upon the screen identifier names specified in the editor.
	/// </summary>
	/// <returns>The ad config for screen.</returns>
	/// <param name="screenName">Screen name.</param>
	private static AdConfig GetAdConfigForScreen(string screenName)
	{
		// Any name not matched here, including "DemoScreen3", null or a misspelling, falls through
		// to the DemoScreen3 config.
		if (screenName == "DemoScreen1")
			return GetAdConfigForDemoScreen1();
		if (screenName == "DemoScreen2")
			return GetAdConfigForDemoScreen2();
		if (screenName == "DemoScreen4")
			return GetAdConfigForDemoScreen4();
		if(screenName == "DemoScreen5")
			return GetAdConfigForDemoScreen5();
		if(screenName == "DemoScreen6")
			return GetAdConfigForDemoScreen6();
		if (screenName == "DemoScreen7")
			return GetAdConfigForDemoScreen7();
		else
			return GetAdConfigForDemoScreen3();
	}
	private static AdConfig GetAdConfigForDemoScreen1()
	{
		// Each call returns a new object, so a caller that sets IsRewarded does not affect other
		// callers. The seven builder methods differ only in ScreenName.
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen1";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen2()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen2";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen3()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen3";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen4()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen4";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen5()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen5";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen6()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen6";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}
	private static AdConfig GetAdConfigForDemoScreen7()
	{
		AdConfig adconfig = new AdConfig();
		// All fields are optional except for "AdScreenName"
		adconfig.ScreenName = "DemoScreen7";
		adconfig.DefaultSkipTime = 5;
		adconfig.ShouldAllowSkip = false;
		adconfig.ShouldAllowMute = true;
		adconfig.ShouldConfirmSkip = false;
		adconfig.SkipConfirmMessage = "Do you want to skip the video?";
		adconfig.SkipConfirmYesLabel = "Okay";
		adconfig.SkipConfirmNoLabel = "Nope";
		adconfig.SkipTimerMessage = "Must watch for ## seconds";
		adconfig.IncentiveMessage = "more seconds to go!";
		return adconfig;
	}


	void ShowBirthdayPopup()
	{
		// The day and month come from TimerManager's current time, not the device clock.
		DateTime dt = TimerManager.Instance.getCurrentDateTime();
		int day = dt.Day;
		int month = dt.Month;
		
		
		// The flag is cleared before the popup is shown, so this popup appears once per time the
		// flag is set.
		SavedData.StoreData(SavedData.INT_PREF.PREF_BIRTHDAY, 0);

		
		GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupQuit", ResultBirthdayPopup, true) as GenericPopup;
		// The title is set on only three consecutive days, matched by day and month. On other days
		// the popup keeps the title it already has.
		if (day == 26 && month == 12)
		{
			popup.TitleText = "Tomorrow is Bhai’s birthday!\nWhy don’t you be the first to wish him on Facebook today itself?";
		}
		else if (day == 27 && month == 12)
		{
			popup.TitleText = "Today is Bhai’s birthday!\nWhy don’t you wish Bhai a very happy birthday on Facebook?";
		}
		else if (day == 28 && month == 12)
		{
			popup.TitleText = "Yesterday was Bhai’s birthday! In case you missed it, you can still wish him on Facebook!";
		}
	}

	/// <summary>
	/// Options 1 and -1 hide the popup. Option 2 calls the share action and leaves the popup open.
	/// </summary>
	void ResultBirthdayPopup(int _Options)
	{
		if (_Options == 1 || _Options == -1)
		{
			PopupManager.Instance.HidePopup();
		}
		if (_Options == 2)
		{
			FacebookAdapter.Instance.CallFBShareBirthDay();
		}
	}
}
