/*
 * Unlocks tiered achievements through GameSocialAdapter from counts that callers pass in, and
 * counts login days at startup. One instance is kept across scene loads: Instance finds it lazily,
 * or Awake registers it, and later copies are destroyed. Start reads the last counted login time
 * from PlayerPrefs and compares whole calendar days with TimerManager's current time, then updates
 * a daily streak. When a day is counted, IncreseCountTime raises the saved login total, feeds it
 * to LoggedInTotal and re-stamps the time. Each public tier method compares its count with four
 * ascending constants and unlocks every tier up to the highest one reached, so a count that skips
 * tiers still unlocks the lower ones.
 */
using System;
using UnityEngine;
using CyvoTro.GooglePlayGameServices;
using System.Text;

/// <summary>
/// The component keeps no record of which achievements it has already requested. Every tier-method
/// call therefore resends the unlock request for each tier its count covers, including tiers
/// reached on earlier calls.
/// </summary>
public class AchievementHandler : MonoBehaviour
{

    /// <summary>
    /// Head-shot tiers used when CharDBManager reports role 1. Each group of four constants below
    /// must stay in ascending order. The tier methods build half-open ranges from neighbouring
    /// values, and an out-of-order pair would leave a range empty, so its tier could never be the
    /// highest one reached.
    /// </summary>
    const int mHeadSHotCop1 = 10;
    const int mHeadSHotCop2 = 50;
    const int mHeadSHotCop3 = 120;
    const int mHeadSHotCop4 = 200;

    /// <summary>
    /// Head-shot tiers for role 2, whose first tier starts lower than the other roles', at 5.
    /// </summary>
    const int mHeadSHotRouge1 = 5;
    const int mHeadSHotRouge2 = 10;
    const int mHeadSHotRouge3 = 50;
    const int mHeadSHotRouge4 = 100;

    /// <summary>
    /// Head-shot tiers for role 0.
    /// </summary>
    const int mHeadSHotAgent1 = 20;
    const int mHeadSHotAgent2 = 100;
    const int mHeadSHotAgent3 = 250;
    const int mHeadSHotAgent4 = 500;

    /// <summary>
    /// Hostage-rescue tiers read by SavedHostages.
    /// </summary>
    const int mSavedHostages1 = 20;
    const int mSavedHostages2 = 100;
    const int mSavedHostages3 = 250;
    const int mSavedHostages4 = 500;

    /// <summary>
    /// Hostage-death tiers read by KilledHostages.
    /// </summary>
    const int mKilledHostages1 = 5;
    const int mKilledHostages2 = 20;
    const int mKilledHostages3 = 50;
    const int mKilledHostages4 = 100;

    /// <summary>
    /// Tiers read by BadGuysBashed.
    /// </summary>
    const int mGuysBashed1 = 20;
    const int mGuysBashed2 = 100;
    const int mGuysBashed3 = 250;
    const int mGuysBashed4 = 500;

    /// <summary>
    /// Tiers for UsedSlowtime. The precision, target and reload groups that follow hold the same
    /// four values, but they are separate constants, so each feature's tiers can be changed alone.
    /// </summary>
    const int mSlowtime1 = 10;
    const int mSlowtime2 = 50;
    const int mSlowtime3 = 100;
    const int mSlowtime4 = 150;

    const int mPrcision1 = 10;
    const int mPrcision2 = 50;
    const int mPrcision3 = 100;
    const int mPrcision4 = 150;

    const int mTarget1 = 10;
    const int mTarget2 = 50;
    const int mTarget3 = 100;
    const int mTarget4 = 150;

    const int mReload1 = 10;
    const int mReload2 = 50;
    const int mReload3 = 100;
    const int mReload4 = 150;


    /// <summary>
    /// Coin-spending tiers for UsedCoins; the largest, 200000, lies far inside int range, so none
    /// of the comparisons can overflow.
    /// </summary>
    const int coins1 = 15000;
    const int coins2 = 50000;
    const int coins3 = 100000;
    const int coins4 = 200000;

    /// <summary>
    /// Diamond-spending tiers for UsedDiamonds.
    /// </summary>
    const int mDiamond1 = 150;
    const int mDiamond2 = 500;
    const int mDiamond3 = 1000;
    const int mDiamond4 = 2000;

    /// <summary>
    /// Per-role kill tiers for NumberOfPeopleKilled; the cop, rouge and agent groups share values
    /// but are read separately by role.
    /// </summary>
    const int mGuysShotCop1 = 50;
    const int mGuysShotCop2 = 200;
    const int mGuysShotCop3 = 500;
    const int mGuysShotCop4 = 1000;

    const int mGuysShotRouge1 = 50;
    const int mGuysShotRouge2 = 200;
    const int mGuysShotRouge3 = 500;
    const int mGuysShotRouge4 = 1000;

    const int mGuysShotAgent1 = 50;
    const int mGuysShotAgent2 = 200;
    const int mGuysShotAgent3 = 500;
    const int mGuysShotAgent4 = 1000;

    /// <summary>
    /// Tiers for TotalShotPeople, which takes a single count not split by role.
    /// </summary>
    const int mKilledPeople1 = 500;
    const int mKilledPeople2 = 1000;
    const int mKilledPeople3 = 2500;
    const int mKilledPeople4 = 5000;

    /// <summary>
    /// Login tiers checked by LoggedInTotal. IncreseCountTime feeds it the number of counted login
    /// days, so the first tier unlocks on the fifth counted day.
    /// </summary>
    const int mLoggedIn1 = 5;
    const int mLoggedIn2 = 20;
    const int mLoggedIn3 = 50;
    const int mLoggedIn4 = 100;

    /// <summary>
    /// Tiers for SuccessPrimaryTotal.
    /// </summary>
    const int mSuccesPrimary1 = 50;
    const int mSuccesPrimary2 = 250;
    const int mSuccesPrimary3 = 500;
    const int mSuccesPrimary4 = 1000;

    /// <summary>
    /// Tiers for SuccessBossTotal.
    /// </summary>
    const int mSuccesBoss1 = 7;
    const int mSuccesBoss2 = 15;
    const int mSuccesBoss3 = 30;
    const int mSuccesBoss4 = 50;

    /// <summary>
    /// Tiers for ThrowableListCount.
    /// </summary>
    const int mThrowable1 = 5;
    const int mThrowable2 = 10;
    const int mThrowable3 = 25;
    const int mThrowable4 = 50;

    /// <summary>
    /// HideInInspector applies to both fields in this declaration. Start loads them from SavedData,
    /// and nothing in this class reads them after loading.
    /// </summary>
    [HideInInspector]
    public int _UsedCoins, _UsedDiamonds;
    /// <summary>
    /// Whole-day gap between the current date and the last counted login, computed in Start. It
    /// stays at its default 0 when no time has been stored, which Start treats the same as a
    /// relaunch on the same day.
    /// </summary>
    int difference;

    /// <summary>
    /// The single kept instance: set by Awake or lazily by Instance, and cleared by
    /// DestroyInstance.
    /// </summary>
    static AchievementHandler sInstance;

    /// <summary>
    /// Returns the kept instance, searching the loaded scenes on first use if Awake has not yet
    /// registered one. The result is null when no active AchievementHandler exists.
    /// </summary>
    public static AchievementHandler Instance
    {
        get
        {
            if (sInstance == null)
            {
                // FindObjectOfType returns null when none is found; the persistence step below is
                // then skipped and the next access searches again.
                sInstance = FindObjectOfType<AchievementHandler>();

                if (sInstance != null)
                {
                    // Marks the found object to survive scene loads. When its Awake runs later, it
                    // sees itself as sInstance and is not destroyed.
                    DontDestroyOnLoad(sInstance.gameObject);
                }
            }

            return AchievementHandler.sInstance;
        }
    }

    /// <summary>
    /// Destroys the kept object and clears the static so the next Instance access searches afresh.
    /// Precondition: an instance exists, because sInstance is dereferenced with no null check.
    /// </summary>
    public static void DestroyInstance()
    {
        Destroy(AchievementHandler.sInstance.gameObject);

        AchievementHandler.sInstance = null;
    }



    /// <summary>
    /// Enforces a single instance: the first component to wake becomes sInstance and persists, and
    /// any later copy destroys its whole GameObject.
    /// </summary>
    void Awake()
    {
        if (sInstance != null)
        {
            // The identity check protects an object that Instance already found and stored before
            // this Awake ran.
            if (this != sInstance)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            sInstance = this;

            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Runs once when the component starts. It loads the spent totals, then uses the stored time to
    /// decide whether this launch counts as a new login day and whether the daily streak continues,
    /// restarts or begins.
    /// </summary>
    void Start()
    {
        _UsedCoins = SavedData.GetData(SavedData.INT_PREF.PREF_USED_COINS);
        _UsedDiamonds = SavedData.GetData(SavedData.INT_PREF.PREF_USED_DIAMONDS);

        // The same TimerManager clock supplies the time that IncreseCountTime later writes as the
        // new stamp, so both sides of the comparison come from one source.
        DateTime currentDate = TimerManager.Instance.getCurrentDateTime();

        // An empty stored string means no login day has been counted yet; difference then keeps
        // its default 0.
        if (PlayerPrefs.GetString("timeString") != string.Empty)
        {
            string temp = PlayerPrefs.GetString("timeString");

            // The stored text is the decimal form of a DateTime.ToBinary value written by
            // IncreseCountTime. Convert.ToInt64 throws FormatException if the text is not a
            // number, which would end Start before the streak is updated.
            Int64 temp_Int64 = Convert.ToInt64(temp);
            DateTime dateTime_server = DateTime.FromBinary(temp_Int64);

            // ToOADate gives days as a double, with the time of day as the fraction, and the int
            // cast drops that fraction so only calendar days are compared. Example: a stamp at
            // 23:59 on day N and a current time of 00:01 on day N+1 give one = N+1, two = N,
            // difference = 1, although only two minutes passed.
            int one = (int)(currentDate.ToOADate());
            int two = (int)dateTime_server.ToOADate();
            difference = one - two;

        }


        // Exactly one calendar day later: the streak continues and the day is counted as a login.
        if (difference == 1)
        {
            difference = 0;
            // Reads the saved streak and writes it back plus one, so the streak survives between
            // launches in SavedData.
            SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_USER, SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_USER) + 1);
            IncreseCountTime();

        }
        else
        {

            // A gap of two or more days, or a current date earlier than the stamp, restarts the
            // streak at 1 but still counts the day as a login.
            if (difference > 1 || difference < 0)
            {
                SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_USER, 1);
                IncreseCountTime();

            }
            else
            {
                // Same calendar day, or nothing stored: the day is counted only when the streak
                // reads 0, as on a first run. Otherwise nothing changes, including the stored
                // stamp.
                if (SavedData.GetData(SavedData.INT_PREF.PREF_DAILY_USER) == 0)
                {
                    SavedData.StoreData(SavedData.INT_PREF.PREF_DAILY_USER, 1);
                    IncreseCountTime();

                }
            }
        }

    }

    /// <summary>
    /// Counts one login day. It increments the saved PREF_LOGGED_IN total, passes the new total to
    /// LoggedInTotal, and stamps the current time so the next Start measures from this counted day.
    /// </summary>
    private void IncreseCountTime()
    {

        int count = SavedData.GetData(SavedData.INT_PREF.PREF_LOGGED_IN);
        count++;

        Debug.Log("count" + count);
        SavedData.StoreData(SavedData.INT_PREF.PREF_LOGGED_IN, count);

        // Unlock requests go out before the new stamp is written. Because the stamp is written
        // only here, a same-day relaunch that counts nothing leaves the earlier stamp in place.
        LoggedInTotal(count);

        // ToBinary keeps the DateTime's Kind together with its ticks, which matches the FromBinary
        // call in Start.
        PlayerPrefs.SetString("timeString", TimerManager.Instance.getCurrentDateTime().ToBinary().ToString());
    }

    /// <summary>
    /// Unlocks the four hostage-rescue tiers from a running total. The ranges are 20 to 99, 100 to
    /// 249, 250 to 499, and 500 or more, and each branch also unlocks every lower tier. Example:
    /// Count 260 lands in the third range and sends three unlock requests; any Count below 20,
    /// including 0 or a negative, sends none.
    /// </summary>
    public void SavedHostages(int Count)
    {
        if (Count >= mSavedHostages1 && Count < mSavedHostages2)
        {
            // Each request passes a constant id from VelreVel.GPGSIds to
            // GameSocialAdapter.Instance; in every branch the lowest tier's id goes first, then
            // the higher ones in order.
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_4_10_hostages);
        }
        else if (Count >= mSavedHostages2 && Count < mSavedHostages3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages);

        }
        else if (Count >= mSavedHostages3 && Count < mSavedHostages4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages_1);

        }
        else if (Count >= mSavedHostages4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages_1);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_saved_11_20_hostages_2);

        }
    }

    /// <summary>
    /// Same tier scheme for hostage deaths, with boundaries 5, 20, 50 and 100. Example: Count 20
    /// fails the first range because it is not below 20, so it enters the second and unlocks two
    /// tiers.
    /// </summary>
    public void KilledHostages(int Count)
    {
        if (Count >= mKilledHostages1 && Count < mKilledHostages2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_4_10_hostages);
        }
        else if (Count >= mKilledHostages2 && Count < mKilledHostages3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages);

        }
        else if (Count >= mKilledHostages3 && Count < mKilledHostages4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages_1);

        }
        else if (Count >= mKilledHostages4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_4_10_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages_1);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_killed_11_20_hostages_2);

        }

    }

    /// <summary>
    /// Tiers for bashed enemies at 20, 100, 250 and 500. Count 1000 takes the last branch and sends
    /// all four ids, just as 500 does.
    /// </summary>
    public void BadGuysBashed(int Count)
    {

        if (Count >= mGuysBashed1 && Count < mGuysBashed2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_4_10_bashing_this_winner);
        }
        else if (Count >= mGuysBashed2 && Count < mGuysBashed3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_4_10_bashing_this_winner);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner);

        }
        else if (Count >= mGuysBashed3 && Count < mGuysBashed4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_4_10_bashing_this_winner);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner_1);

        }
        else if (Count >= mGuysBashed4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_4_10_bashing_this_winner);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner_1);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_bad_guys_11_20_bashing_this_winner_2);

        }
    }

    /// <summary>
    /// Picks the head-shot thresholds and ids from CharDBManager's currentRole: role 1 uses the Cop
    /// constants, 2 the Rouge constants and 0 the Agent constants. Any other role value unlocks
    /// nothing. Within a role it follows the same cumulative tier scheme as the other methods.
    /// </summary>
    public void NumberOfHeadShotsUnlock(int Count)
    {

        if (CharDBManager.Instance.currentRole == 1)
        {
            if (Count >= mHeadSHotCop1 && Count < mHeadSHotCop2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_11_50);
            }
            else if (Count >= mHeadSHotCop2 && Count < mHeadSHotCop3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_11_50);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_51_100);

            }
            else if (Count >= mHeadSHotCop3 && Count < mHeadSHotCop4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_11_50);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_51_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_101_120);

            }
            else if (Count >= mHeadSHotCop4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_11_50);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_51_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_101_120);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_121_200);
            }
        }
        else if (CharDBManager.Instance.currentRole == 2)
        {
            // Role 2 starts at 5 head shots. Count 60 reaches the third range, 50 to 99, and
            // unlocks three tiers.
            if (Count >= mHeadSHotRouge1 && Count < mHeadSHotRouge2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_5_10);
            }
            else if (Count >= mHeadSHotRouge2 && Count < mHeadSHotRouge3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_5_10);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_11_50);

            }
            else if (Count >= mHeadSHotRouge3 && Count < mHeadSHotRouge4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_5_10);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_11_50);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_51_100);

            }
            else if (Count >= mHeadSHotRouge4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_5_10);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_11_50);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_51_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_cant_catch_me_number_of_headshots_101_120);
            }
        }
        else if (CharDBManager.Instance.currentRole == 0)
        {
            // Role 0 needs 20 head shots for its first tier, and Count 500 or more unlocks all
            // four.
            if (Count >= mHeadSHotAgent1 && Count < mHeadSHotAgent2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_20_100);
            }
            else if (Count >= mHeadSHotAgent2 && Count < mHeadSHotAgent3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_20_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_101_250);

            }
            else if (Count >= mHeadSHotAgent3 && Count < mHeadSHotAgent4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_20_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_101_250);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_251_500);

            }
            else if (Count >= mHeadSHotAgent4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_20_100);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_101_250);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_251_500);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_headshots_501);

            }
        }
    }
    /// <summary>
    /// Chooses kill tiers by role, the same way NumberOfHeadShotsUnlock does. All three roles use
    /// boundaries 50, 200, 500 and 1000 but send different ids, so a count is credited only to the
    /// role active at the time of the call.
    /// </summary>
    public void NumberOfPeopleKilled(int Count)
    {

        if (CharDBManager.Instance.currentRole == 1)
        {
            if (Count >= mGuysShotCop1 && Count < mGuysShotCop2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_cop);
            }
            else if (Count >= mGuysShotCop2 && Count < mGuysShotCop3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_cop);

            }
            else if (Count >= mGuysShotCop3 && Count < mGuysShotCop4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_cop);

            }
            else if (Count >= mGuysShotCop4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_cop);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_5001_cop);

            }
        }
        else if (CharDBManager.Instance.currentRole == 2)
        {
            // Role 2: Count 199 stays in the first range and unlocks one tier, while 200 moves
            // into the second.
            if (Count >= mGuysShotRouge1 && Count < mGuysShotRouge2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_rouge);
            }
            else if (Count >= mGuysShotRouge2 && Count < mGuysShotRouge3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_rouge);

            }
            else if (Count >= mGuysShotRouge3 && Count < mGuysShotRouge4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_rouge);

            }
            else if (Count >= mGuysShotRouge4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_rouge);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_5001_rouge);

            }
        }
        else if (CharDBManager.Instance.currentRole == 0)
        {
            // Role 0 path, with the same boundaries and the agent ids.
            if (Count >= mGuysShotAgent1 && Count < mGuysShotAgent2)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_agents);
            }
            else if (Count >= mGuysShotAgent2 && Count < mGuysShotAgent3)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_agents);

            }
            else if (Count >= mGuysShotAgent3 && Count < mGuysShotAgent4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_agents);

            }
            else if (Count >= mGuysShotAgent4)
            {
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_501_1000_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_1001_2500_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_2501_5000_agents);
                GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_number_of_people_killed_5001_agents);

            }
        }
    }

    /// <summary>
    /// Role-independent kill total with boundaries 500, 1000, 2500 and 5000. Count 3000 unlocks the
    /// first three tiers.
    /// </summary>
    public void TotalShotPeople(int Count)
    {
        if (Count >= mKilledPeople1 && Count < mKilledPeople2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_501_1000);
        }
        else if (Count >= mKilledPeople2 && Count < mKilledPeople3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_1001_2500);

        }
        else if (Count >= mKilledPeople3 && Count < mKilledPeople4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_1001_2500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_2501_5000);

        }
        else if (Count >= mKilledPeople4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_1001_2500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_2501_5000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_people_killed_5001);

        }
    }

    /// <summary>
    /// Primary-objective total with boundaries 50, 250, 500 and 1000. Count 49 unlocks nothing, and
    /// 50 unlocks the first tier.
    /// </summary>
    public void SuccessPrimaryTotal(int Count)
    {
        if (Count >= mSuccesPrimary1 && Count < mSuccesPrimary2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_50_250);
        }
        else if (Count >= mSuccesPrimary2 && Count < mSuccesPrimary3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_50_250);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_251_500);

        }
        else if (Count >= mSuccesPrimary3 && Count < mSuccesPrimary4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_50_250);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_251_500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_501_1000);

        }
        else if (Count >= mSuccesPrimary4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_50_250);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_251_500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_primary_objective_total_1001);

        }
    }

    /// <summary>
    /// Boss-objective total with the smallest boundaries in the class: 7, 15, 30 and 50. Count 15
    /// unlocks two tiers because 15 is not below mSuccesBoss2.
    /// </summary>
    public void SuccessBossTotal(int Count)
    {

        if (Count >= mSuccesBoss1 && Count < mSuccesBoss2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_7_15);
        }
        else if (Count >= mSuccesBoss2 && Count < mSuccesBoss3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_7_15);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_16_30);

        }
        else if (Count >= mSuccesBoss3 && Count < mSuccesBoss4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_7_15);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_16_30);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_31_50);

        }
        else if (Count >= mSuccesBoss4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_7_15);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_16_30);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_31_50);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_success_boss_objective_51);

        }
    }

    /// <summary>
    /// Slow-time use count with boundaries 10, 50, 100 and 150. Count 150 and anything above it
    /// take the last branch.
    /// </summary>
    public void UsedSlowtime(int Count)
    {

        if (Count >= mSlowtime1 && Count < mSlowtime2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_10_50_times);
        }
        else if (Count >= mSlowtime2 && Count < mSlowtime3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_51_100_times);

        }
        else if (Count >= mSlowtime3 && Count < mSlowtime4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_101_150_times);

        }
        else if (Count >= mSlowtime4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_101_150_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_slowtime_151_times);

        }
    }

    /// <summary>
    /// Precision use count over its own constants. Count 75 falls between 50 and 99 and unlocks two
    /// tiers.
    /// </summary>
    public void UsedPrecision(int Count)
    {

        if (Count >= mPrcision1 && Count < mPrcision2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_10_50_times);
        }
        else if (Count >= mPrcision2 && Count < mPrcision3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_51_100_times);

        }
        else if (Count >= mPrcision3 && Count < mPrcision4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_101_150_times);

        }
        else if (Count >= mPrcision4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_101_150_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_precision_151_times);

        }
    }
    /// <summary>
    /// Target use count; the branching matches UsedPrecision, but the thresholds and ids are
    /// separate.
    /// </summary>
    public void UsedTarget(int Count)
    {
        if (Count >= mTarget1 && Count < mTarget2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_10_50_times);
        }
        else if (Count >= mTarget2 && Count < mTarget3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_51_100_times);

        }
        else if (Count >= mTarget3 && Count < mTarget4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_101_150_times);

        }
        else if (Count >= mTarget4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_101_150_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_target_151_times);

        }
    }
    /// <summary>
    /// Reload use count. Count 9 is below mReload1 and sends nothing.
    /// </summary>
    public void UsedReload(int Count)
    {
        if (Count >= mReload1 && Count < mReload2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_10_50_times);
        }
        else if (Count >= mReload2 && Count < mReload3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_51_100_times);

        }
        else if (Count >= mReload3 && Count < mReload4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_101_150_times);

        }
        else if (Count >= mReload4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_10_50_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_51_100_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_101_150_times);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_reload_151_times);

        }

    }
    /// <summary>
    /// Called from IncreseCountTime with the new login-day total, and also public, with boundaries
    /// 5, 20, 50 and 100. Example: the twentieth counted day is not below 20, so it enters the
    /// second range and unlocks two tiers.
    /// </summary>
    public void LoggedInTotal(int Count)
    {

        if (Count >= mLoggedIn1 && Count < mLoggedIn2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_5_20);
        }
        else if (Count >= mLoggedIn2 && Count < mLoggedIn3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_5_20);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_21_50);

        }
        else if (Count >= mLoggedIn3 && Count < mLoggedIn4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_5_20);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_21_50);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_51_100);

        }
        else if (Count >= mLoggedIn4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_5_20);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_21_50);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_51_100);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_logged_in_total_101);

        }
    }
    /// <summary>
    /// Spent-coin total with boundaries 15000, 50000, 100000 and 200000. Example: Count 60000 is at
    /// least 50000 and below 100000, so two tiers unlock. The method works from its argument and
    /// does not read _UsedCoins.
    /// </summary>
    public void UsedCoins(int Count)
    {

        if (Count >= coins1 && Count < coins2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_15_000_50_000);
        }
        else if (Count >= coins2 && Count < coins3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_15_000_50_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_50_001_100_000);
        }
        else if (Count >= coins3 && Count < coins4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_15_000_50_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_50_001_100_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_100_001_200_000);

        }
        else if (Count >= coins4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_15_000_50_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_50_001_100_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_100_001_200_000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_coins_spent_200_000_1);

        }
    }

    /// <summary>
    /// Spent-diamond total with boundaries 150, 500, 1000 and 2000. Like UsedCoins, it works only
    /// from its argument, not from _UsedDiamonds.
    /// </summary>
    public void UsedDiamonds(int Count)
    {
        if (Count >= mDiamond1 && Count < mDiamond2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_150_500);
        }
        else if (Count >= mDiamond2 && Count < mDiamond3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_150_500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_501_1000);
        }
        else if (Count >= mDiamond3 && Count < mDiamond4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_150_500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_1001_2000);

        }
        else if (Count >= mDiamond4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_150_500);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_501_1000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_1001_2000);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_total_diamonds_spent_2001_1);

        }
    }

    /// <summary>
    /// Throwable count with boundaries 5, 10, 25 and 50. Count 12 falls in the second range, 10 to
    /// 24, and unlocks two tiers, while 0 to 4 send nothing.
    /// </summary>
    public void ThrowableListCount(int Count)
    {
        if (Count >= mThrowable1 && Count < mThrowable2)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_5_throwables_in_level);
        }
        else if (Count >= mThrowable2 && Count < mThrowable3)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_5_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_6_10_throwables_in_level);
        }
        else if (Count >= mThrowable3 && Count < mThrowable4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_5_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_6_10_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_11_25_throwables_in_level);
        }
        else if (Count >= mThrowable4)
        {
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_5_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_6_10_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_11_25_throwables_in_level);
            GameSocialAdapter.Instance.UnlockAchievement(VelreVel.GPGSIds.achievement_used_26_50_throwables_in_level);

        }
    }
}
