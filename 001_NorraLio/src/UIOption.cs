/*
 * Settings screen that reflects saved preferences and login states, and writes user changes back.
 * Start reads the music and audio prefs, graphics quality and language id into toggles and colored
 * option images. Toggle and button handlers store new values in SavedData, log analytics events
 * and notify SoundManager, ChapterDBManager or the login adapters. Update re-reads the Facebook
 * and Google login state every frame, so the label text follows the adapters rather than the click
 * handlers.
 */
using Facebook.Unity;
using CyvoTro.GooglePlayGameServices;
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIOption : UIScreen
{

    Animator mAnimator;

    [SerializeField]
    private Toggle _MusicToggle;

    [SerializeField]
    private Toggle _AudioToggle;

    [SerializeField]
    private Toggle _FbDataToggle;

    /// <summary>
    /// Three option images for quality levels 0, 1 and 2, in that order.
    /// </summary>
    [SerializeField]
    private Image[] _ImageGLevel = null;

    [SerializeField]
    private Text _FbText = null;

    [SerializeField]
    private Text _VersionText = null;

    [SerializeField]
    private GameObject _btnGPlus = null;

    [SerializeField]
    RectTransform rectTrinPanelButton;

    Rect rect;

    [SerializeField]
    Image tempLangImage1;

    [SerializeField]
    Image tempLangImage2;

    Image tempImage1;
    Image tempImage2;
    Image tempImage3;

    [SerializeField]
    Text _GoogleText;
    /// <summary>
    /// Order matters here: the three tempImage fields must be filled before ChangeColorImage runs,
    /// and mAnimator must be fetched before SetEnterAnimation uses it.
    /// </summary>
    void Start()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("SG SC Settings", null);

        _VersionText.text = " Version : " + Application.version;

        if (FB.IsLoggedIn == false)
        {
            _FbText.text = "LOG IN";
        }
        else
        {
            _FbText.text = "LOG OUT";
        }

        if (GPGSAdapter.Instance.Authenicated == true)
        {
            _GoogleText.text = "LOG OUT";
        }
        else if (GameSocialAdapter.Instance.Authenicated == false)
        {
            _GoogleText.text = "LOG IN";
        }
      

        // Only stored values 0 and 1 change the toggle; any other value leaves the state set in
        // the scene.
        if (SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC) == 0)
        {
            _MusicToggle.isOn = false;
        }
        else if(SavedData.GetData(SavedData.INT_PREF.PREF_ISMUSIC) == 1)
        {
            _MusicToggle.isOn = true;
        }

        if (SavedData.GetData(SavedData.INT_PREF.PREF_ISAUDIO) == 0)
        {
            _AudioToggle.isOn = false;
        }
        else if (SavedData.GetData(SavedData.INT_PREF.PREF_ISAUDIO) == 1)
        {
            _AudioToggle.isOn = true;
        }

        tempImage1 = _ImageGLevel[0].GetComponent<Image>();
        tempImage2 = _ImageGLevel[1].GetComponent<Image>();
        tempImage3 = _ImageGLevel[2].GetComponent<Image>();
        // ChangeColorImage also logs a graphics analytics event, so one fires each time this
        // screen opens.
        ChangeColorImage(QualitySettings.GetQualityLevel());

        mAnimator = GetComponent<Animator>();

        SetEnterAnimation();

        _MusicToggle = GetComponent<Toggle>();
        _AudioToggle = GetComponent<Toggle>();

        // Defaults mark the first language as selected. These colors stay for any langId other
        // than 0 or 1.
        tempLangImage1.color = new Color32(48, 185, 0, 255);
        tempLangImage2.color = new Color32(52, 48, 45, 255);

        if (ChapterDBManager.Instance.langId == 0)
        {
            tempLangImage1.color = new Color32(48, 185, 0, 255);
            tempLangImage2.color = new Color32(52, 48, 45, 255);
        }
        else if (ChapterDBManager.Instance.langId == 1)
        {
            tempLangImage1.color = new Color32(52, 48, 45, 255);
            tempLangImage2.color = new Color32(48, 185, 0, 255);
        }
    }

    public override void SetEnterAnimation()
    {
        // Uses the inherited initState's name as the animator trigger, so the controller needs a
        // trigger with that exact name.
        mAnimator.SetTrigger(initState.ToString());
    }

    /// <summary>
    /// Stores the requested destination in StateController.CachedState and then fires the Exit
    /// trigger. OnCreditsClick leaves the screen this way.
    /// </summary>
    public override void SetExitAnimation(StateInfo state_)
    {
        StateController.Instance.CachedState = state_;
        mAnimator.SetTrigger(AnimationStates.Exit.ToString());
    }

    /// <summary>
    /// Going back from settings always targets MainHome.
    /// </summary>
    protected override StateInfo BackState()
    {
        return UIScreenState.MainHome;
    }

    public void MusicValue(bool value)
    {
        if (value == true)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Music",
                new Dictionary<string, object> { { "Action", "ON" } });
        }
        else
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Music",
               new Dictionary<string, object> { { "Action", "OFF" } });
        }

        // Maps the toggle to the 0/1 form that Start reads back, for example on becomes 1. The
        // pref is stored before HandleVolumeChange runs.
        int onOff;
        onOff = (!value) ? 0 : 1;
        SavedData.StoreData(SavedData.INT_PREF.PREF_ISMUSIC, onOff);
        SoundManager.Instance.HandleVolumeChange();
    }

    /// <summary>
    /// Same flow as MusicValue, but for the PREF_ISAUDIO pref and the "SG BT Sound" event.
    /// </summary>
    public void AudioValue(bool value)
    {

        if (value == true)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Sound",
                new Dictionary<string, object> { { "Action", "ON" } });
        }
        else
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Sound",
               new Dictionary<string, object> { { "Action", "OFF" } });
        }
        int onOff;
        onOff = (!value) ? 0 : 1;
        SavedData.StoreData(SavedData.INT_PREF.PREF_ISAUDIO, onOff);
        SoundManager.Instance.HandleVolumeChange();
    }

    /// <summary>
    /// Id 0 is logged as English and 1 as Hinglish. Any other id changes nothing, neither the
    /// stored pref nor the colors.
    /// </summary>
    public void OnLanguageClick(int language_)
    {
        if (language_ == 0)
        {
            ChapterDBManager.Instance.langId = language_;
            SavedData.StoreData(SavedData.INT_PREF.PREF_LANG_ID, ChapterDBManager.Instance.langId);
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Language",
               new Dictionary<string, object> { { "Action", "English" } });
            tempLangImage1.color = new Color32(48, 185, 0, 255);
            tempLangImage2.color = new Color32(52, 48, 45, 255);
        }
        else if (language_ == 1)
        {
            ChapterDBManager.Instance.langId = language_;
            SavedData.StoreData(SavedData.INT_PREF.PREF_LANG_ID, ChapterDBManager.Instance.langId);
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Language",
               new Dictionary<string, object> { { "Action", "Hinglish" } });
            tempLangImage1.color = new Color32(52, 48, 45, 255);
            tempLangImage2.color = new Color32(48, 185, 0, 255);
        }
    }


    public void OnGraphicClick(int graphicLevel_)
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Graphics", null);
        StartCoroutine(SetGameQualityLevel(graphicLevel_));
    }


    /// <summary>
    /// Shows a wait popup, yields to the end of the frame, then applies the level with expensive
    /// changes enabled. It refreshes the option colors from the level actually in effect, and hides
    /// the popup after one more frame.
    /// </summary>
    IEnumerator SetGameQualityLevel(int level_)
    {
        GenericPopup popup = PopupManager.Instance.ShowPopup("PfPopupWait", Result, false) as GenericPopup;
        popup.TitleText = "Please Wait...";
        yield return new WaitForEndOfFrame();
        QualitySettings.SetQualityLevel(level_, true);
        ChangeColorImage(QualitySettings.GetQualityLevel());
        yield return new WaitForEndOfFrame();
        PopupManager.Instance.HidePopup();
    }

    /// <summary>
    /// Exactly one of the three images gets color 48,185,0 and the other two get 52,48,45. For
    /// example, level 1 is logged as Medium and lights the second image. A level outside 0 to 2
    /// changes no colors and logs nothing.
    /// </summary>
    private void ChangeColorImage(int graphicLevel_)
    {

        if (graphicLevel_ == 2)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Graphics",
               new Dictionary<string, object> { { "Action", "High" } });
            tempImage1.color = new Color32(52, 48, 45, 255);
            tempImage2.color = new Color32(52, 48, 45, 255);
            tempImage3.color = new Color32(48, 185, 0, 255);
        }
        else if (graphicLevel_ == 1)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Graphics",
               new Dictionary<string, object> { { "Action", "Medium" } });
            tempImage1.color = new Color32(52, 48, 45, 255);
            tempImage2.color = new Color32(48, 185, 0, 255);
            tempImage3.color = new Color32(52, 48, 45, 255);
        }
        else if (graphicLevel_ == 0)
        {
            CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Graphics",
               new Dictionary<string, object> { { "Action", "Low" } });
            tempImage1.color = new Color32(48, 185, 0, 255);
            tempImage2.color = new Color32(52, 48, 45, 255);
            tempImage3.color = new Color32(52, 48, 45, 255);
        }
    }

    /// <summary>
    /// Callback for the wait popup; only an option value of -1 hides the current popup.
    /// </summary>
    private void Result(int option_)
    {
        if (option_ == -1)
        {
            PopupManager.Instance.HidePopup();
        }
    }

    /// <summary>
    /// Does nothing when CheckInternet reports no connection. Otherwise it logs out if already
    /// authenticated, and calls Login(false, false) if not.
    /// </summary>
    public void OnGPlusClick()
    {
        if (IAPAdapter.Instance.CheckInternet() == true)
        {
            if (GPGSAdapter.Instance.Authenicated == true)
            {
                _GoogleText.text = "LOG OUT";
                GPGSAdapter.Instance.Logout();
            }
            else if (GPGSAdapter.Instance.Authenicated == false)
            {
                _GoogleText.text = "LOG IN";
                CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Gplay Logout", null);
                GPGSAdapter.Instance.Login(false, false);
            }
        }
    }

    /// <summary>
    /// Requires a connection like OnGPlusClick, then toggles between FBLogOut and FBLogin based on
    /// FB.IsLoggedIn.
    /// </summary>
    public void OnFbClick()
    {
        if (IAPAdapter.Instance.CheckInternet() == true)
        {
            if (FB.IsLoggedIn == true)
            {
                _FbText.text = "LOG OUT";
                FacebookAdapter.Instance.FBLogOut();
            }
            else
            {
                _FbText.text = "LOG IN";
                CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT FB Logout", null);
                FacebookAdapter.Instance.FBLogin();
            }
        }
    }

    public void OnCreditsClick()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT AboutUs", null);
        SetExitAnimation(UIScreenState.Credits);
    }

    /// <summary>
    /// Plays the video with FullScreenMovieControlMode.Hidden, so no playback controls are shown.
    /// </summary>
    public void OnStoryVideoClick()
    {
        CommonAnalyticAdapter.Instance.LogEventWithParams("SG BT Story Video", null);
        VideoAdapter.Instance.PlayVideo(FullScreenMovieControlMode.Hidden, null);
    }

    /// <summary>
    /// base.Update runs first, then both labels are rewritten from the live login flags. This
    /// replaces any text set in Start or the click handlers by the next frame.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (FB.IsLoggedIn == false)
        {
            _FbText.text = "LOG IN";
        }
        else
        {
            _FbText.text = "LOG OUT";
        }

        if (GPGSAdapter.Instance.Authenicated == true)
        {
            _GoogleText.text = "LOG OUT";
        }
        else if (GPGSAdapter.Instance.Authenicated == false)
        {
            _GoogleText.text = "LOG IN";
        }
    }
}
