/*
 * Drives the main-menu heads-up display: coin, diamond and XP readouts, a row of energy pips that
 * is swapped for a countdown text when energy reaches zero, and a back button. OnEnable subscribes
 * to currency, energy, XP, popup, home-screen and app-pause events, and OnDisable removes the same
 * handlers, so after Start's first pass the displayed values follow the managers' events. Start
 * must build the pip objects before anything fills them, because UpdatenergyBar only recolours
 * pips already in the list. While a popup is open the CanvasGroup stops input, and Update
 * accumulates enabled time that MenuTimeSpent sends as an analytics event.
 */
using NorraLio;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIHudMainMenu : MonoBehaviour
{

    #region SerializeField
    [SerializeField]
    private GameObject _EnergyBarFillParent;
    [SerializeField]
    private GameObject _EnergyBarPrefab;
    [SerializeField]
    private int _SizeOfEnergyBar;
    [SerializeField]
    private Text _CoinText;
    [SerializeField]
    private Text _DiamondText;
    [SerializeField]
    private Text _TimerText;

    [SerializeField]
    private Text _XPLevelText;
    [SerializeField]
    private Image _XpFiller;

    [SerializeField]
    private GameObject _BackButton;
    #endregion

    private Vector3 mPosContainer;
    private Vector3 mScaleContainer;
    private Quaternion mRotContainer;

    private bool mIsTimerActivated;

    private Color32 mFilledColor = new Color32(202, 198, 170, 255);
    private Color32 mUnFilledColor = new Color32(65, 65, 55, 255);

    /// <summary>
    /// Pips created by AdjustEnergyFillBar in creation order; index i is the pip named
    /// EnergyBar_(i+1), and this order decides which pips fill first.
    /// </summary>
    private List<GameObject> mEnergyBarObjectList = new List<GameObject>();
    /// <summary>
    /// Energy per pip, used only by Start's first UpdatenergyBar call; energy events and InitHud
    /// pass 1 directly, so changing this does not affect later updates.
    /// </summary>
    private int mPerBarValue = 1;

    /// <summary>
    /// Key under which TimerManager is queried for the energy countdown's state and remaining time.
    /// </summary>
    private string mEnergyTimerId = "E_TIMER";

    // Getters and Setters
    static UIHudMainMenu sUIHudMainMenuInstance;
    /// <summary>
    /// Finds the first UIHudMainMenu in the scene on first access and caches it; while none exists
    /// it returns null and searches again on every access.
    /// </summary>
    public static UIHudMainMenu Instance
    {
        get
        {
            if (sUIHudMainMenuInstance == null)
            {
                sUIHudMainMenuInstance = FindObjectOfType<UIHudMainMenu>();
            }
            return sUIHudMainMenuInstance;
        }
    }
    #region Start_Handling
    //canvas interactable =false when popup are shown
    private CanvasGroup mCanvasGroup;
    private bool isMinimize;
    private float durationOutOfGamePlay;//get duration of time spent outside the game

    private void Awake()
    {
        // The CanvasGroup must be on this same GameObject, since OnPopAction uses it without a
        // null check.
        mCanvasGroup = GetComponent<CanvasGroup>();
        SoundManager.Instance.StopAllAudio();
        // Resetting the time scale to 1 makes the Time.deltaTime summed in Update advance at
        // normal speed.
        Time.timeScale = 1;
    }

    void Start()
    {
        SoundManager.Instance.PlayMusicSound(SoundManager.MUSIC.MAIN_BG, true, 1.0f, SoundManager.AudioMixerGroupType.Music_Menu);
        // Pips are created first because UpdatenergyBar only enables and colours objects already
        // in mEnergyBarObjectList; InitHud then repeats the update with getCurrentEnergy().
        AdjustEnergyFillBar(_SizeOfEnergyBar);
        UpdatenergyBar(mPerBarValue, EnergyManager.Instance.CurrentEnergy);
        InitHud();

        EnergyManager.Instance.startEnergyTimer();
        // With no energy left, EnergyManager is also put into its timer start state after the
        // timer is started.
        if (EnergyManager.Instance.CurrentEnergy <= 0)
        {
            EnergyManager.Instance.energyTimerStartstate();
        }
    }
    //UUPDATE TIMER WHEN APP IS MINIMIZE OR MAXIMIZE
    private void CbOnApplicationPause(bool pause)
    {
        // Only a resume (pause false) restarts the energy timer; going into pause does nothing
        // here.
        if (pause == false)
        {
            EnergyManager.Instance.startEnergyTimer();
        }
    }

    #endregion

    #region Enable_Handling
    /// <summary>
    /// Each subscription here is removed in OnDisable, which checks PopupManager.Instance for null
    /// before unsubscribing, while this method does not.
    /// </summary>
    private void OnEnable()
    {
        CurrencyManager.CoinUpdateEventReceiver += UpdateCoinText;
        CurrencyManager.PremiumUpdateEventReceiver += UpdatePremiumText;
        EnergyManager.EneryUpdateEventReceiver += HandleEnergyBar;
        XPManager.XPUpdateEventReceiver += HandleXPBar;
        PopupManager.Instance.PopupShowEvent += OnPopAction;
        UIMainHome.OnMainHomeEnableEvent += OnMainHomeEnableEvent;
        InterruptHandler.OnApplicationPauseEvent += CbOnApplicationPause;
    }

    private void OnDisable()
    {
        CurrencyManager.CoinUpdateEventReceiver -= UpdateCoinText;
        CurrencyManager.PremiumUpdateEventReceiver -= UpdatePremiumText;
        EnergyManager.EneryUpdateEventReceiver -= HandleEnergyBar;
        XPManager.XPUpdateEventReceiver -= HandleXPBar;
        if (PopupManager.Instance != null)
        {
            PopupManager.Instance.PopupShowEvent -= OnPopAction;
        }
        UIMainHome.OnMainHomeEnableEvent -= OnMainHomeEnableEvent;
        InterruptHandler.OnApplicationPauseEvent -= CbOnApplicationPause;
    }
    #endregion

    #region Hud_Back_Button_Handling_Called_By_Observer
    /// <summary>
    /// UIMainHome raises true in its Start and false when its exit begins, so the back button is
    /// hidden exactly while the main home screen is showing.
    /// </summary>
    private void OnMainHomeEnableEvent(bool enable_)
    {
        _BackButton.SetActive(!enable_);
    }
    #endregion
    #region Popup_Handling_C
    /// <summary>
    /// Clearing both flags stops clicks on the HUD while a popup is up, and raycasts pass through
    /// it; hiding the popup restores both.
    /// </summary>
    private void OnPopAction(bool popUpShow_)
    {
        if (popUpShow_)
        {
            mCanvasGroup.interactable = false;
            mCanvasGroup.blocksRaycasts = false;
        }
        else
        {
            mCanvasGroup.interactable = true;
            mCanvasGroup.blocksRaycasts = true;
        }
    }
    #endregion


    void Update()
    {
        // The countdown text is rewritten each frame only while energy is empty
        // (mIsTimerActivated), the text is enabled, and TimerManager reports state 0 for the
        // energy timer.
        if (mIsTimerActivated)
        {
            if (_TimerText.enabled)
            {
                if (TimerManager.Instance.getCurrentTimerState(mEnergyTimerId) == 0)
                {
                    _TimerText.text = TimerManager.Instance.getPendingTime(mEnergyTimerId);
                }
            }
        }

        durationOutOfGamePlay += Time.deltaTime;
    }

    #region Currency_Handling_C
    private void UpdateCoinText(int amt_)
    {
        _CoinText.text = amt_.ToString();
    }
    private void UpdatePremiumText(int amt_)
    {
        _DiamondText.text = amt_.ToString();
    }

    #endregion

    #region Energy_Fill_Bar_C

    /// <summary>
    /// After SetParent, which keeps world position by default, the prefab's local position,
    /// rotation and scale are reapplied so each copy matches the prefab's layout. Each pip starts
    /// unfilled, and a second call would add more pips to the list.
    /// </summary>
    private void AdjustEnergyFillBar(int size)
    {
        for (int i = 0; i < size; i++)
        {
            mPosContainer = _EnergyBarPrefab.GetComponent<RectTransform>().localPosition;
            mRotContainer = _EnergyBarPrefab.GetComponent<RectTransform>().localRotation;
            mScaleContainer = _EnergyBarPrefab.GetComponent<RectTransform>().localScale;

            GameObject energyBar = Instantiate(_EnergyBarPrefab, _EnergyBarPrefab.transform.position, Quaternion.identity) as GameObject;
            energyBar.transform.SetParent(_EnergyBarFillParent.transform);

            energyBar.GetComponent<RectTransform>().localPosition = mPosContainer;
            energyBar.GetComponent<RectTransform>().localRotation = mRotContainer;
            energyBar.GetComponent<RectTransform>().localScale = mScaleContainer;
            energyBar.name = "EnergyBar_" + (i + 1);
            energyBar.GetComponent<Image>().color = mUnFilledColor;
            mEnergyBarObjectList.Add(energyBar);
        }
    }

    private void HandleEnergyBar(int amt_)
    {
        UpdatenergyBar(1, amt_);
    }

    /// <summary>
    /// Integer division sets the filled count: 5 pips, perBarValue_ 1, total 3 fills pips 0–2 and
    /// greys 3–4; perBarValue_ 2 with total 5 gives 2 filled. A negative total leaves every pip
    /// grey. Zero hides the pips, shows the timer and clears startTimerOnce. With a nonzero total,
    /// perBarValue_ 0 throws DivideByZeroException.
    /// </summary>
    private void UpdatenergyBar(int perBarValue_, int totalAmount)
    {
        if (totalAmount != 0)
        {
            mIsTimerActivated = false;
            ActivateEnergyBar();
            DeactivateEnergyBarTimer();

            int totalBarCount = totalAmount / perBarValue_;
            for (int i = 0; i < mEnergyBarObjectList.Count; i++)
            {
                if (i < totalBarCount)
                {
                    mEnergyBarObjectList[i].GetComponent<Image>().color = mFilledColor;
                }
                else
                {
                    mEnergyBarObjectList[i].GetComponent<Image>().color = mUnFilledColor;
                }
            }
        }
        else
        {
            EnergyManager.Instance.startTimerOnce = false;
            mIsTimerActivated = true;
            DeactivateEnergyBar();
            ActivateEnergyBarTimer();
        }
    }

    private void ActivateEnergyBar()
    {
        for (int j = 0; j < mEnergyBarObjectList.Count; j++)
        {
            mEnergyBarObjectList[j].GetComponent<Image>().enabled = true;
        }
    }

    private void DeactivateEnergyBar()
    {
        for (int j = 0; j < mEnergyBarObjectList.Count; j++)
        {
            mEnergyBarObjectList[j].GetComponent<Image>().enabled = false;
        }
    }

    private void ActivateEnergyBarTimer()
    {
        _TimerText.enabled = true;
    }

    private void DeactivateEnergyBarTimer()
    {
        _TimerText.enabled = false;
    }

    #endregion

    #region OnButton_Click_Handling_C

    /// <summary>
    /// A popup gets the back press first; the current screen handles it only when no popup consumed
    /// it and that screen's canvas group is interactable.
    /// </summary>
    public void OnBackButtonClicked()
    {
        if (!PopupManager.Instance.HandleBackButton() && StateController.Instance.CurrentUIScreenRef.GetCanvasGroupInteractableStatus())
        {
            StateController.Instance.CurrentUIScreenRef.HandleBackButton();
        }
    }

    /// <summary>
    /// During FTUE the press is ignored on the Upgrade and Role screens; otherwise it needs
    /// internet and a current state other than Deals, and leaves through the current screen's exit
    /// animation.
    /// </summary>
    public void OnDealButtonClicked()
    {
        if (ChapterDBManager.Instance.ISFTUE())
        {
            if (StateController.Instance.CurrentState == UIScreenState.Upgrade || StateController.Instance.CurrentState == UIScreenState.RoleScreen)
            {
                return;
            }

        }
        if (IAPAdapter.Instance.CheckInternet())
        {
            if (StateController.Instance.CurrentState != UIScreenState.Deals)
                StateController.Instance.CurrentUIScreenRef.SetExitAnimation(UIScreenState.Deals);
        }
    }





    #endregion

    #region HUD_SETUP_C
    /// <summary>
    /// Values are read straight from the managers here because the events only report later
    /// changes.
    /// </summary>
    public void InitHud()
    {
        _CoinText.text = CurrencyManager.Instance.CurrentIngameCurrency.ToString();
        _DiamondText.text = CurrencyManager.Instance.PremiumCurrency.ToString();
        UpdatenergyBar(1, EnergyManager.Instance.getCurrentEnergy());
        HandleXPBar(XPManager.Instance.CurrentXP);
    }

    #endregion

    #region SHOWING_XP_BAR
    //invoke query by observer
    private void HandleXPBar(int amt_)
    {
        // The amount argument is not used; level and fill fraction are read from XPManager on each
        // call.
        _XPLevelText.text = "LV " + XPManager.Instance.GetLevelNo();
        _XpFiller.fillAmount = XPManager.Instance.GetXpFiller();

    }

    #region SHOWING BACK BUTTON
    /// <summary>
    /// Toggles the same object as OnMainHomeEnableEvent, so whichever call runs last decides
    /// visibility.
    /// </summary>
    public void EnableBackButton(bool enable_)
    {
        _BackButton.SetActive(enable_);
    }
    #endregion


    #endregion



    public void MenuTimeSpent()
    {
        // Duration is the float seconds summed in Update across every frame this HUD was enabled;
        // it is not reset after logging.
        CommonAnalyticAdapter.Instance.LogEventWithParams("EV Menu Time Spent", new System.Collections.Generic.Dictionary<string, object>() { { "Duration", durationOutOfGamePlay } });
    }
}
