/*
 * Decides at startup whether to offer a five-step daily login reward and then chains follow-up
 * popups: a premium gift after enough wins, and a seasonal greeting. Start compares the whole-day
 * parts of the saved reward timestamp and the current time, updates the streak and day-count
 * prefs, and opens the reward popup through OldTime only when a network check passes. Result pays
 * the chosen amount, logs it, and hands on to BonusDimondPopup. The gift, no-network and greeting
 * popups each end by calling ShowBirthdayPopup when its pref flag is 1, so the greeting comes last
 * in the chain.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using NorraLio.Popup;

public class DailyBonusController : MonoBehaviour {

	//SavedData -> IntPref -> PREF_DAILY_CONSECUTIVE is for the consecutive days and PREF_DAILYBONUS_DAY is for the day count

	DateTime currentDate;
	/// <summary>
	/// Whole days between the saved reward timestamp and now. It stays 0 when no timestamp is
	/// saved, which sends a first launch to the day-count-is-0 branch.
	/// </summary>
	int difference;
	/// <summary>
	/// Day1 to Day5 hold the reward amounts. They are set only in OldTime, and Result reads them,
	/// so a choice made before OldTime runs pays 0.
	/// </summary>
	int Day1;
	int Day2;
	int Day3;
	int Day4;
	int Day5;
	/// <summary>
	/// True when the streak pref was at least 5 when the popup opened; it is only sent to
	/// analytics.
	/// </summary>
	bool isConsecutive; 
	/// <summary>
	/// Set by OldTime. Start uses it to skip straight to the follow-up popups when no reward was
	/// offered.
	/// </summary>
	bool dailyBonusActive;
	InternetReachabilityVerifier internetcheck;
	bool isInternet;
	int BirthDay;
	int BirthMonth;

	void Start () {
		// The whole flow is skipped while ISFTUE reports true.
		if(!ChapterDBManager.Instance.ISFTUE()){
			currentDate = TimerManager.Instance.getCurrentDateTime();
	 			if (PlayerPrefs.GetString("DailyRewardTimeStamp") != string.Empty) {
					string startDateTimeString = PlayerPrefs.GetString("DailyRewardTimeStamp");
					long startTimeBinary = Convert.ToInt64(startDateTimeString);
					DateTime startDateTime = DateTime.FromBinary (startTimeBinary);
					// Casting the OLE date to int drops the time of day, so the gap is counted in
					// calendar days. For example, saved 45000.9 and now 45001.1 give 45000 and
					// 45001, a difference of 1.
					int currentDatePart = (int)currentDate.ToOADate ();
					int savedDatePart = (int)startDateTime.ToOADate ();
					difference = currentDatePart - savedDatePart;
					int launchDate = SavedData.GetData(SavedData.INT_PREF.PREF_LAUNCH_DATE);
					// Raises the stored launch day to today's day number whenever it is not
					// already later.
					if(launchDate <= currentDatePart){
						SavedData.StoreData(SavedData.INT_PREF.PREF_LAUNCH_DATE, currentDatePart);
					}

				}
				
				// The next calendar day extends the streak. The day count advances 1 to 5, and
				// after 5 it wraps to 0 and then 1.
				if (difference == 1) {	 						 
					 
					Internet();
					// Without a verified network no pref changes and no timestamp is written, so
					// the same branch runs again on the next launch.
					if(isInternet){
					SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE) + 1);						 
					// Sets difference to 0.
					difference -= difference;
					if (SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY) == 5)
					{
						SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 0);
					}
					SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY) + 1);				
					OldTime();
					}
				}
				else if (difference > 1) {
					Internet();
					if(isInternet){
					SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE, 0);
					SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 1);
					OldTime();
					}
				}
				else if (SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY) == 0)
				{
					Internet();
				if(isInternet){
						SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE) + 1);						 					 
						SavedData.StoreData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY, 1);
						OldTime();
					}
					
				}
				// The gift and greeting popups are only reached from here when no reward popup was
				// opened. Otherwise Result continues the chain after the player chooses.
				if(!dailyBonusActive)BonusDimondPopup();
					
				 
		}		
	}	
	
	// Update is called once per frame
	void Update () {
		
		
	}

	/// <summary>
	/// Opens the reward popup with Result as its callback. Day5 is a premium-currency amount, while
	/// the others are coins.
	/// </summary>
	void OldTime()
	{		
		
		if (SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_CONSECUTIVE) >= 5)
		{
			isConsecutive = true;
		}
		else
		{
			isConsecutive = false;
		}

		Day1 = 500;
		Day2 = 750;
		Day3 = 1000;
		Day4 = 1250;
		Day5 = 3;
		dailyBonusActive = true;
		DailyBonusPopup popup = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfDailyBonus" , Result, false) as DailyBonusPopup ;
		popup.TextCurrencyDay1(Day1);
		popup.TextCurrencyDay2(Day2);
		popup.TextCurrencyDay3(Day3);
		popup.TextCurrencyDay4(Day4);
		popup.TextCurrencyDay5(Day5);
		popup.Day(SavedData.GetData(SavedData.INT_PREF.PREF_DAILYBONUS_DAY));
		
		// The timestamp is written only after the popup is shown, so tomorrow's difference is
		// measured from this offer.
		PlayerPrefs.SetString("DailyRewardTimeStamp", TimerManager.Instance.getCurrentDateTime ().ToBinary ().ToString ());
	}



	/// <summary>
	/// pOption 1–5 pays the matching DayN amount, hides the popup and logs the amount with the
	/// balance after payment. Any other value leaves the popup open and does nothing.
	/// </summary>
	public void Result(int pOption)
	{
		if (pOption == 1)
		{			
			CurrencyManager.Instance.incrementInGameCurrency(Day1);
			NorraLio.Popup.PopupManager.Instance.HidePopup();

			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> {
																															{"Day", 1},
																															{"Consecutive", isConsecutive},
																															{"User_Level", XPManager.Instance.GetLevelNo()},																			
																															{ "Currency_Id","Coins"},																																							
																															{ "Currency_Value",Day1},
																															{ "Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
																															});

		}

		else if (pOption == 2)
		{
			CurrencyManager.Instance.incrementInGameCurrency(Day2);
			NorraLio.Popup.PopupManager.Instance.HidePopup();			
			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> {
																															{"Day", 2},
																															{"Consecutive", isConsecutive},
																															{"User_Level", XPManager.Instance.GetLevelNo()},
																															
																															{ "Currency_Id","Coins"},																															
																															{ "Currency_Value",Day2 },
																															{ "Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
																															});
		
		}

		else if (pOption == 3)
		{
			CurrencyManager.Instance.incrementInGameCurrency(Day3);
			NorraLio.Popup.PopupManager.Instance.HidePopup();
			
			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> {
																															{"Day", 3},
																															{"Consecutive", isConsecutive},
																															{"User_Level", XPManager.Instance.GetLevelNo()},																															
																															{ "Currency_Id","Coins"},
																															{ "Currency_Value",Day3 },
																															{ "Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
																															});


																															
		}
		else if (pOption == 4)
		{
			CurrencyManager.Instance.incrementInGameCurrency(Day4);
			NorraLio.Popup.PopupManager.Instance.HidePopup();			
			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> {
																															{"Day", 4},
																															{"Consecutive", isConsecutive},
																															{"User_Level", XPManager.Instance.GetLevelNo()},																															
																															{ "Currency_Id","Coins"},
																															{ "Currency_Value",Day4 },
																															{ "Account_Balance",CurrencyManager.Instance.CurrentIngameCurrency}
																															});
			
			
		}
		else if(pOption == 5)
		{
			CurrencyManager.Instance.incrementPremiumCurrency(Day5);
			NorraLio.Popup.PopupManager.Instance.HidePopup();
			
			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> {
																															{"Day", 5},
																															{"Consecutive", isConsecutive},
																															{"User_Level", XPManager.Instance.GetLevelNo()},																															
																															{ "Currency_Id","Diamond"},
																															{ "Currency_Value",Day5 },
																															{ "Account_Balance",CurrencyManager.Instance.PremiumCurrency}
																															});
			
			
		}
		


		// BirthdayWishSK runs first so the greeting flag is current before the next popup checks
		// it. When Result is reached from the reward popup, dailyBonusActive is already true, so
		// the chain goes to BonusDimondPopup.
		if(pOption >= 1 && pOption <= 5){
			BirthdayWishSK();
				if(dailyBonusActive  == false){
					if(SavedData.GetData(SavedData.INT_PREF.PREF_BIRTHDAY) == 1)ShowBirthdayPopup();
				}else BonusDimondPopup();
				
		}
	}

	/// <summary>
	/// Once the win counter reaches 10 it is reset to 0 and a one-unit premium gift is offered. A
	/// count of 12 also resets to 0, so wins above 10 are not carried over. Otherwise the greeting
	/// is shown if its flag is set.
	/// </summary>
	private void BonusDimondPopup(){
	 			int win_off = SavedData.GetData(SavedData.INT_PREF.PREF_WINCOUNT_DAIMONDBONUS);
				if(win_off >= 10){  
					win_off = 0;
					SavedData.StoreData(SavedData.INT_PREF.PREF_WINCOUNT_DAIMONDBONUS, win_off);
					BonusDimondGiftPopup popup = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfBonusDimondGift" , ResultBonusDimondGiftPopup, true) as BonusDimondGiftPopup ;
					popup.DimondGift(1);
				}else if(SavedData.GetData(SavedData.INT_PREF.PREF_BIRTHDAY) == 1) ShowBirthdayPopup();
	}
	/// <summary>
	/// Option 1 asks for a rewarded ad. If none is available, a message popup opens whose handler,
	/// ResultNoInternet, goes on to the greeting. Option 2 or -1 declines, logs the cancel and goes
	/// to the greeting. The ad path itself does not show the greeting.
	/// </summary>
	private void ResultBonusDimondGiftPopup(int result_){
			if(result_ == 1){
				
				NorraLio.Popup.PopupManager.Instance.HidePopup();
				if(!PokktAdapter.Instance.mMissionWinRewardAdAvailibility){
					GenericPopup popup = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
					popup.BodyText = "No Ads Available In Inventory";
				}else{					
					PokktAdapter.Instance.ShowRewardDimondAd();
					NorraLio.Popup.PopupManager.Instance.HidePopup();
				}
			}else if(result_ == 2 || result_ == -1){
				NorraLio.Popup.PopupManager.Instance.HidePopup();
				CommonAnalyticAdapter.Instance.LogEventWithParams("SH PP Bonus Gift", new Dictionary<string, object> {
																													{"Pop_Up","Diamond"},
																													{"Action","Watch video cancel"},
																													{"Reward","Diamond"},
																													{"Amount",1}
																													});
					if(SavedData.GetData(SavedData.INT_PREF.PREF_BIRTHDAY) == 1) ShowBirthdayPopup();
			}
	}


	//NoInternet
	public void ResultNoInternet(int _Options)
	{
		// Options 1 and -1 close the popup and then continue to the greeting when its flag is set.
		if (_Options == 1 || _Options == -1)
		{
			NorraLio.Popup.PopupManager.Instance.HidePopup();
			if(SavedData.GetData(SavedData.INT_PREF.PREF_BIRTHDAY) == 1) ShowBirthdayPopup();
		}
	}


	//InternetCheck
	  public void Internet(){
        // Any exception leaves isInternet at its previous value, which is false if no check has
        // succeeded yet.
        try
        {
          isInternet =  CheckInternet();            
        }
        catch { }
       

    }
    /// <summary>
    /// The verifier is looked up once and cached in internetcheck. Any status other than
    /// NetVerified logs an event, shows the no-network popup and returns false.
    /// </summary>
    public bool CheckInternet()
		{
			if (internetcheck == null)
			{internetcheck = (InternetReachabilityVerifier)FindObjectOfType(typeof(InternetReachabilityVerifier));}

			if (internetcheck.status == InternetReachabilityVerifier.Status.NetVerified ){
				return true;			
			}

			CommonAnalyticAdapter.Instance.LogEventWithParams("MH PP Daily Internet Check", null);
		
							GenericPopup popup = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true) as GenericPopup;
				popup.TitleText = "No Internet Connection";
				popup.BodyText = "Please switch on your internet data connection to collect daily reward";

			return false; 
		}



	/// <summary>
	/// Records today's day and month in fields that ShowBirthdayPopup uses to pick its title. It
	/// sets the flag only on the three fixed days tested below.
	/// </summary>
	private void BirthdayWishSK(){
		DateTime date1;
		date1 = TimerManager.Instance.getCurrentDateTime();		
		BirthDay = date1.Day;
		BirthMonth = date1.Month;
		 
		
		 
		if(BirthDay == 26 && BirthMonth == 12 || BirthDay == 27 && BirthMonth == 12 || BirthDay == 28 && BirthMonth == 12){
			 
			Debug.LogError("getCurrentDateTime======"+date1);
			SavedData.StoreData(SavedData.INT_PREF.PREF_BIRTHDAY, 1);
		}
	}
	
	/// <summary>
	/// The flag is cleared before showing, so the greeting appears once per set flag. The title
	/// depends on which of the three days BirthDay and BirthMonth hold, and no title is set on any
	/// other day.
	/// </summary>
	private void ShowBirthdayPopup(){

		SavedData.StoreData(SavedData.INT_PREF.PREF_BIRTHDAY, 0);
		GenericPopup popup = NorraLio.Popup.PopupManager.Instance.ShowPopup("PfPopupQuit", ResultBirthdayPopup, true) as GenericPopup;
		if(BirthDay == 26 && BirthMonth == 12){
		popup.TitleText = "Tomorrow is Bhai’s birthday!\nWhy don’t you be the first to wish him on Facebook today itself?";
		}else if(BirthDay == 27 && BirthMonth == 12){
		popup.TitleText = "Today is Bhai’s birthday!\nWhy don’t you wish Bhai a very happy birthday on Facebook?";
		}else if(BirthDay == 28 && BirthMonth == 12){
		popup.TitleText = "Yesterday was Bhai’s birthday! In case you missed it, you can still wish him on Facebook!";	
		}
	}

	/// <summary>
	/// Options 1 and -1 close the popup. Option 2 calls the share method without closing it.
	/// </summary>
	private void ResultBirthdayPopup(int _Options)
	{
	
		if (_Options == 1 || _Options == -1)
		{
			NorraLio.Popup.PopupManager.Instance.HidePopup();
		}
		if (_Options == 2)
		{	
		FacebookAdapter.Instance.CallFBShareBirthDay();
		}
	}


}
