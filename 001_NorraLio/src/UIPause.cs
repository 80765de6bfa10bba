/*
 * Runs the in-game pause panel. Each time the panel is enabled it fills the title and objective
 * texts for the current chapter mission. Its button handlers resume play, quit to mission
 * selection, or retry. Retry spends the mission's energy cost and reloads the game. When energy is
 * short, retry instead opens an energy popup, and the player's choice comes back through
 * ResultEnergyPopup. That callback and the insufficient-diamond and no-ads callbacks chain further
 * popups, and they share the cost held in mDimond.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NorraLio.Popup;

public class UIPause : MonoBehaviour
{
    [SerializeField]
    private Text _TitleText;
    [SerializeField]
    private Text _MissionObjectiveText;
    
    [SerializeField]
    private InGameHudManager _IngameHudManagerRef;

    /// <summary>
    /// Cost set by OnRetryClick before the energy popup opens. ResultEnergyPopup later compares,
    /// deducts and logs this same value, so it has to be set before that callback runs.
    /// </summary>
    private int mDimond;
    /// <summary>
    /// Value passed to the popup's Energy method next to mDimond; nothing else in this class reads
    /// it.
    /// </summary>
    private int mEnergy;

    // Use this for initialization
    void Start()
    {
        // Unity calls Start once per component, so this event is logged once even if the panel is
        // shown several times; the mission texts are refreshed in OnEnable instead.
        CommonAnalyticAdapter.Instance.LogEventWithParams("GP SC Game Pause", null);
    }

    void OnEnable()
    {
        // OnEnable fires on every activation, so the title and objective match the chapter,
        // mission index and mission current at the moment of pausing.
        ShowPanel();
    }

    void ShowPanel()
    {
        _TitleText.text = ChapterDBManager.Instance.getMissionTitleInChapter(ChapterDBManager.Instance.currentChapter,ChapterDBManager.Instance.currentMissionIndex,ChapterDBManager.Instance.currentMission).ToString();
        _MissionObjectiveText.text = ChapterDBManager.Instance.getMissionDescInChapter(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission).ToString();
    }

    public void OnRetryClick()
    {
        // Energy is checked against this mission's own cost. On a shortage nothing is unloaded or
        // charged, and the method returns after opening the popup.
        if (!EnergyManager.Instance.IsEnoughEnergy(
              ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter,
              ChapterDBManager.Instance.currentMissionIndex,
              ChapterDBManager.Instance.currentMission)))
        {
            mDimond = 5;
            mEnergy = 3;

            // ResultEnergyPopup is registered as the popup's result callback. The cast result is
            // used directly, so the prefab has to carry an EnergyPopup component for the two calls
            // below.
            EnergyPopup ep = PopupManager.Instance.ShowPopup("PfEnergyPopup",ResultEnergyPopup) as EnergyPopup;
            ep.Dimond(mDimond);
            ep.Energy(mEnergy);
            return;
        }

        // Dynamic objects are unloaded before the hero is returned and the game reloaded. Unlike
        // UnloadFPS, this path needs only the FPSIndividualData and leaves any FpsHandler active.
        FPSIndividualData fid = UnityEngine.Object.FindObjectOfType<FPSIndividualData>();
        if (fid != null)
        {
            fid.UnloadDynamicObjectTOFps();
        }

        GameHeroManager.Instance.GetBackToOriginalParent(false);

        // Energy is deducted only after the check above passed, and it uses the same mission cost
        // lookup.
        EnergyManager.Instance.decrementEnenrgy(ChapterDBManager.Instance.getMissionEnergy(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission));

        ChapterDBManager.Instance.LoadGame();

        _IngameHudManagerRef.LoadScreen(UIScreenState.MissionDetail);

    }

    public void UnloadFPS()
    {
        FPSIndividualData fid = UnityEngine.Object.FindObjectOfType<FPSIndividualData>();
        FpsHandler fps = UnityEngine.Object.FindObjectOfType<FpsHandler>();

        // Both objects have to be found; if either is absent, nothing is unloaded or deactivated.
        if ((fid != null) && (fps != null))
        {
            fid.UnloadDynamicObjectTOFps();
            fps.gameObject.SetActive(false);
        }
    }

    public void OnQuitClick()
    {
        SoundManager.Instance.PlayQuitSound();
        UnloadFPS();

        GameHeroManager.Instance.GetBackToOriginalParent(false);
        _IngameHudManagerRef.LoadScreen(UIScreenState.MissionSelection);
    }

    public void OnResumeClick()
    {
        _IngameHudManagerRef.ResumeGame();
    }

    public void ResultEnergyPopup(int pOption)
    {
        // Option 1 pays with premium currency, 2 tries a rewarded ad, and 3 or -1 cancels; any
        // other value does nothing.
        if (pOption == 1)
        {
            // Example: with mDimond 5 and a balance of 7, the balance drops to 2, the used-diamond
            // total grows by 5 and is stored before the achievement check, and energy is refilled
            // to its maximum. With a balance of 4, the insufficient popup opens instead.
            if (CurrencyManager.Instance.PremiumCurrency >= mDimond)
            {
                CurrencyManager.Instance.decrementPremiumCurrency(mDimond);
                AchievementHandler.Instance._UsedDiamonds += mDimond;
                SavedData.StoreData(SavedData.INT_PREF.PREF_USED_DIAMONDS,AchievementHandler.Instance._UsedDiamonds);
                AchievementHandler.Instance.UsedDiamonds(AchievementHandler.Instance._UsedDiamonds);
                EnergyManager.Instance.setEnergyVal(EnergyManager.Instance.getMaxEnergy());
                PopupManager.Instance.HidePopup();
                CommonAnalyticAdapter.Instance.LogEventWithParams("GP PP Energy",
               new Dictionary<String, System.Object>()
               {
                        {"Action", "Diamond Purchase"},
                        {"Reward", 10},
                        {"XP", XPManager.Instance.CurrentXP},
                        {"Level", XPManager.Instance.GetLevelNo()},
                        {"Currency_Id", "Diamond" },
                        {"Currency_Value", mDimond },
                        {"Account_Balance", CurrencyManager.Instance.PremiumCurrency},
               });
            }
            else
            {
                // The energy popup is hidden before the next popup is shown, and ResultLessDiamond
                // handles that popup's answer.
                PopupManager.Instance.HidePopup();
                GenericPopup gp = PopupManager.Instance.ShowPopup("PfPopupInsufficientCoin", ResultLessDiamond) as GenericPopup;
                gp.TitleText = "Insufficient Diamonds! \nDo You Want To Purchase?";
            }

        }
        else if (pOption == 2)
        {
            PopupManager.Instance.HidePopup();
            // The popup is already hidden at this point; the ad branch calls HidePopup a second
            // time after starting the ad.
            if (!PokktAdapter.Instance.mMissionWinRewardAdAvailibility)
            {
                GenericPopup g = PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet) as GenericPopup;
                g.BodyText = "No Ads Available In Inventory";
            }
            else
            {
                PokktAdapter.Instance.ShowRewardedGPAdAtEnergy();
                PopupManager.Instance.HidePopup();
            }

        }
        else if (pOption == 3 || pOption == -1)
        {
            // The cancel event is logged with the cost that was offered, before the popup closes.
            CommonAnalyticAdapter.Instance.LogEventWithParams("GP PP Energy",
               new Dictionary<String, System.Object>()
               {
                      {"Action", "Cancel"},
                        {"XP", XPManager.Instance.CurrentXP},
                        {"Level", XPManager.Instance.GetLevelNo()},
                        {"Currency_Id", "Diamond" },
                        {"Currency_Value", mDimond },
                        {"Account_Balance", CurrencyManager.Instance.PremiumCurrency},
                });

            PopupManager.Instance.HidePopup();

        }
    }

    public void ResultLessDiamond(int result_)
    {
        // 1 and -1 both decline; 2 accepts and tries to open the Deals screen.
        if (result_ == 1 || result_ == -1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
            new Dictionary<String, System.Object>()
            {
                        {"Action", "NO"}
            });
            PopupManager.Instance.HidePopup();
        }
        else if (result_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("EV PP InsufficientFunds",
            new Dictionary<String, System.Object>()
            {
                        {"Action", "YES"}
            });
            IAPAdapter.Instance.isDiamondSelected = true;
            // Without a connection the popup stays open, and only the diamond flag and the
            // analytics event have taken effect.
            if (IAPAdapter.Instance.CheckInternet())
            {
                _IngameHudManagerRef.LoadScreen(UIScreenState.Deals);
                PopupManager.Instance.HidePopup();
            }
        }
    }

    public void ResultNoInternet(int _Options)
    {
        // Only 1 or -1 close the popup; other values leave it showing.
        if (_Options == 1 || _Options == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }
}
