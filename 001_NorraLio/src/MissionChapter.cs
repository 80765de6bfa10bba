/*
 * Drives one chapter card in a mission-selection scroller, switching it between locked,
 * downloading and active screens. LoadData finds the "Active" and "Lock" children, creates one
 * button container per mission type the chapter has, hides surplus buttons, copies the chapter
 * background sprite, and then InitChapter picks a status. The active screen fills each button's
 * icon and mission number from ChapterDBManager and wires click handlers. A click writes the
 * selected mission into ChapterDBManager when this is the current chapter, then refreshes the
 * UIMissionSelection panel. While downloading, Update polls progress every frame, and a static
 * download-complete event switches the card to active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionChapter : MonoBehaviour
{
    /// <summary>
    /// Per-button record; CurrMissionNo is the mission number shown for that type, moved by
    /// IncrementMissionNumber and DecrementMissionNumber within 0 and getMaxMissionPlayed.
    /// </summary>
    [System.Serializable]
    public class MissionTypeButtonContainer
    {
        [SerializeField] private GameObject mButtonObject;
        [SerializeField] private ChapterDBManager.MissionType mMissionTypeCom;
        [SerializeField] private Image mIconImage;
        [SerializeField] private int mCurrMissionNo;

        public MissionTypeButtonContainer(GameObject buttonObject_, ChapterDBManager.MissionType missionType_, Image iconImage_, int currMission_)
        {
            mButtonObject = buttonObject_;
            mMissionTypeCom = missionType_;
            mIconImage = iconImage_;
            mCurrMissionNo = currMission_;
        }

        public GameObject ButtonObject
        {
            get { return mButtonObject; }
            set { mButtonObject = value; }
        }
        public ChapterDBManager.MissionType MissionTypeCom
        {
            get { return mMissionTypeCom; }
            set { mMissionTypeCom = value; }
        }
        public Image IconImage
        {
            get { return mIconImage; }
            set { mIconImage = value; }
        }
        public int CurrMissionNo
        {
            get { return mCurrMissionNo; }
            set { mCurrMissionNo = value; }
        }
    }

    /// <summary>
    /// Inspector lookup from mission type to icon sprite; each type a chapter can report needs an
    /// entry, because ShowActiveScreen reads MainSprite from List.Find, which returns null when
    /// nothing matches.
    /// </summary>
    [System.Serializable]
    public class MissionTypeIconImageContainer
    {
        [SerializeField] private Sprite mMainSprite;
        [SerializeField] private ChapterDBManager.MissionType mMissionTypeCom;

        public Sprite MainSprite
        {
            get { return mMainSprite; }
            set { mMainSprite = value; }
        }
        public ChapterDBManager.MissionType MissionTypeCom
        {
            get { return mMissionTypeCom; }
            set { mMissionTypeCom = value; }
        }
    }
    public enum ChapterStatus
    {
        ACTIVE,
        LOCKED,
        DOWNLOAD
    }

    [SerializeField] private int mChapterNo;
    public int ChapterNo
    {
        get { return mChapterNo; }
        set { mChapterNo = value; }
    }

    [SerializeField] private GameObject _ButtonParent;

    /// <summary>
    /// Stays DOWNLOAD until HandleScreeStatusChange stores the status chosen by InitChapter or
    /// SceneDownloadComplete.
    /// </summary>
    private ChapterStatus mCurrChapterStatus = ChapterStatus.DOWNLOAD;
    public ChapterStatus CurrChapterStatus
    {
        get { return mCurrChapterStatus; }
        set { mCurrChapterStatus = value; }
    }
    private GameObject mActiveObject;
    private GameObject mLockObject;
    /// <summary>
    /// -1 means no button chosen yet, which also lets the first click through, since
    /// MissionSelectionButtonClicked ignores the index already selected; methods that index the
    /// container list with it throw until a selection exists.
    /// </summary>
    private int mCurrMissionindex = -1;

    private UIMissionSelection mUIMissionSelectionRef;

    [SerializeField] private Image _LoackedScreenBG;

    [SerializeField] private GameObject _DownloadObject;
    [SerializeField] private Image _DownloadImageFiller;
    [SerializeField] private Text _DownloadText;
    [SerializeField] private Image _DownloadBg;

    /// <summary>
    /// Set true by ShowDownLoadScreen and false by ShowActiveScreen; gates the per-frame progress
    /// polling in Update.
    /// </summary>
    private bool mIsDownloading;
    /// <summary>
    /// Applied to every unselected icon, while the selected icon's material is set to null so it
    /// draws with the default UI material.
    /// </summary>
    [SerializeField] private Material _MissioniconMaterial;

    /// <summary>
    /// Index i matches both the i-th child of _ButtonParent and the i-th mission category of this
    /// chapter in ChapterDBManager.
    /// </summary>
    private List<MissionTypeButtonContainer> mMissionTypeButtonContainerList = new List<MissionTypeButtonContainer>();
    [SerializeField] private List<MissionTypeIconImageContainer> mMissionTypeIconImageContainer = new List<MissionTypeIconImageContainer>();

    /// <summary>
    /// Both stay -1 until ShowActiveScreen meets a DAILY mission type, then hold its mission number
    /// and its button index.
    /// </summary>
    private int mCurrDailyMissionNumber = -1;
    private int mCurrDailyMissionIndex = -1;

    /// <summary>
    /// Used both as the DOScale tween length and as the gap between the staggered pop-ins in
    /// HandleFTUECompletedLevelAnimation.
    /// </summary>
    private float mScaleAnimDuration = 0.3f;
    private Ease mScaleAnimEase = Ease.Linear;

    /// <summary>
    /// Unlocked chapters 0 and 1 are always active; higher unlocked chapters are active only when
    /// isReadyToDownloadMissions returns true and show the download screen otherwise, e.g.
    /// chaptersUnlocked 3 makes chapter 2 depend on that check and chapter 4 locked.
    /// </summary>
    public void InitChapter()
    {
        if (IsChapterUnlocked())
        {
            if (ChapterNo == 0 || ChapterNo == 1)
            {
                HandleScreeStatusChange(ChapterStatus.ACTIVE);
            }
            else
            {
                if (ChapterDBManager.Instance.isReadyToDownloadMissions(ChapterNo))
                {
                    HandleScreeStatusChange(ChapterStatus.ACTIVE);
                }
                else
                {
                    HandleScreeStatusChange(ChapterStatus.DOWNLOAD);
                }
            }
        }
        else
        {
            HandleScreeStatusChange(ChapterStatus.LOCKED);
        }

    }

    public void LoadData()
    {
        LoadDataNew();
    }

    private void LoadDataNew()
    {
        // transform.Find returns null when the named child is missing, so both "Active" and "Lock"
        // children must exist or reading gameObject throws.
        mActiveObject = transform.Find("Active").gameObject;
        mLockObject = transform.Find("Lock").gameObject;
        int currNoOfMissionTypeinAChapter = 0;
        currNoOfMissionTypeinAChapter = ChapterDBManager.Instance.getNoOfMissionTypesinChapter(ChapterNo);
        // Only the first N children become buttons, N being the chapter's mission type count, e.g.
        // 5 children and N 3 give containers for children 0 to 2 and deactivate 3 and 4; the AGENT
        // type and mission 0 are placeholders that ShowActiveScreen overwrites.
        for (int i = 0; i < _ButtonParent.transform.childCount; i++)
        {
            if (i < currNoOfMissionTypeinAChapter)
            {
                Transform child = _ButtonParent.transform.GetChild(i);
                mMissionTypeButtonContainerList.Add(new MissionTypeButtonContainer(child.gameObject, ChapterDBManager.MissionType.AGENT, child.GetComponent<Image>(), 0));
            }
            else
            {
                Transform child = _ButtonParent.transform.GetChild(i);
                child.gameObject.SetActive(false);
            }
        }
        // The same chapter background sprite goes to both the locked and download backgrounds, and
        // "_EffectAmount" is set to 0.5 on each of their materials.
        if (MissionDBManager.Instance.getChapterDownloadBG(ChapterNo).GetComponent<UnityEngine.UI.Image>() != null)
        {
            _LoackedScreenBG.sprite = MissionDBManager.Instance.getChapterDownloadBG(ChapterNo).GetComponent<UnityEngine.UI.Image>().sprite;
            _LoackedScreenBG.material.SetFloat("_EffectAmount", 0.5f);
            _DownloadBg.sprite = MissionDBManager.Instance.getChapterDownloadBG(ChapterNo).GetComponent<UnityEngine.UI.Image>().sprite;
            _DownloadBg.material.SetFloat("_EffectAmount", 0.5f);
        }
        // The SnapScrollrect must sit on the grandparent transform; its UIMissionSelectionRef is
        // needed before InitChapter, because the status screens call UpdateStaticPanel on it.
        mUIMissionSelectionRef = transform.parent.transform.parent.GetComponent<SnapScrollrect>().UIMissionSelectionRef;
        // Runs last because the show methods use mActiveObject, mLockObject and the container list
        // set above.
        InitChapter();
    }

    void Update()
    {
        if (mIsDownloading)
        {
            UpdateDownloadData();
        }

    }
    void UpdateDownloadData()
    {
        // Progress is a 0 to 100 percentage divided by 100 for fillAmount; the "0" format rounds,
        // so 42.6 shows "DOWNLOADING 43%".
        _DownloadImageFiller.fillAmount = ChapterDBManager.Instance.getCombinedDownloadProgress(ChapterNo) / 100f;
        _DownloadText.text = "DOWNLOADING " + ChapterDBManager.Instance.getCombinedDownloadProgress(ChapterNo).ToString("0") + "%";
    }

    private void OnEnable()
    {
        // The event is static, so subscription follows enable state: a card disabled when its
        // download completes keeps the download screen until InitChapter runs again.
        ChapterDBManager.SceneDownloadEventReceiver += SceneDownloadComplete;
    }
    private void OnDisable()
    {
        ChapterDBManager.SceneDownloadEventReceiver -= SceneDownloadComplete;
    }

    /// <summary>
    /// Writes the current mission index and number into ChapterDBManager and refreshes the panel
    /// only when this card's chapter is ChapterDBManager's current chapter; the highlight and click
    /// sound happen either way.
    /// </summary>
    public void MissionSelectionButtonClicked(int index_)
    {
        if (mCurrMissionindex == index_)
        {
            return;
        }
        mCurrMissionindex = index_;
        HandleColor(mCurrMissionindex);
        if (ChapterDBManager.Instance.currentChapter == ChapterNo)
        {
            ChapterDBManager.Instance.currentMissionIndex =  index_ ;
            ChapterDBManager.Instance.currentMission = mMissionTypeButtonContainerList[index_].CurrMissionNo;
            mUIMissionSelectionRef.UpdateStaticPanel();
        }
        if (ChapterDBManager.Instance.ISFTUE())
        {
            HandleButtonClickFTUE();
        }
		SoundManager.Instance.PlayUISound(SoundManager.UISOUND.BUTTON_CLICK,false,1.0f);
    }
    /// <summary>
    /// Called only while ISFTUE is true, so the inner ISFTUE check holds and the FTUE overlay swaps
    /// its DEFAULT hint for the TIP_PRESS_ACTION hint after a mission button is pressed.
    /// </summary>
    void HandleButtonClickFTUE()
    {
        bool currFTUECopCompleted = false;
        bool currFTUECompletedCOPMission = false;
        int currMissionIndexOFLevel1 = 0;
        int currMissionIndexOfCOP = 0;
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.AGENT)
            {
                currMissionIndexOFLevel1 = i;
            }
        }
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.COP)
            {
                currMissionIndexOfCOP = i;
            }
        }
        if(ChapterDBManager.Instance.ISFTUE())
        {
            currFTUECopCompleted = true;
        }
        if (currFTUECompletedCOPMission || currFTUECopCompleted)
        {
                mUIMissionSelectionRef.MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().HideFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT);
                mUIMissionSelectionRef.MissionSelectionPrefabFTUERef.GetComponent<FTUEMissionSelection>().ShowFTUEObject(FTUEMissionSelection.FTUEMissionSelectionObject.TIP_PRESS_ACTION);
        }
    }
    /// <summary>
    /// An index outside the list leaves every icon with _MissioniconMaterial, so nothing looks
    /// selected.
    /// </summary>
    private void HandleColor(int buttonNo_)
    {
        for (int i = 0; i < mMissionTypeButtonContainerList.Count; i++)
        {
            if (i == buttonNo_)
            {
                mMissionTypeButtonContainerList[i].IconImage.material = null;
            }
            else
            {
                mMissionTypeButtonContainerList[i].IconImage.material = _MissioniconMaterial;
            }
        }

    }

    /// <summary>
    /// Chapters up to and including chaptersUnlocked count as unlocked, e.g. chaptersUnlocked 2
    /// unlocks chapters 0, 1 and 2.
    /// </summary>
    public bool IsChapterUnlocked()
    {
        if (mChapterNo <= ChapterDBManager.Instance.chaptersUnlocked)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Needs a selection first, since mCurrMissionindex -1 would fail when indexing the container
    /// list.
    /// </summary>
    public void IncrementMissionNumber()
    {
        if (IsMissionNumberIncrement())
        {
            mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo += 1;
            ChapterDBManager.Instance.currentMission = mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo;
            mUIMissionSelectionRef.UpdateStaticPanel();
        }
    }

    public void DecrementMissionNumber()
    {
        if (IsMissionNumberDecrement())
        {
            mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo -= 1;
            ChapterDBManager.Instance.currentMission = mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo;
            mUIMissionSelectionRef.UpdateStaticPanel();
        }
    }

    /// <summary>
    /// Stops only on equality with the highest mission played, e.g. max 4 lets 3 step to 4 and then
    /// blocks.
    /// </summary>
    private bool IsMissionNumberIncrement()
    {
        int currMissionNo = mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo;
        int maxMissionNo = ChapterDBManager.Instance.getMaxMissionPlayed(ChapterNo, mCurrMissionindex);
        if (currMissionNo == maxMissionNo)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps the mission number from going below 0.
    /// </summary>
    private bool IsMissionNumberDecrement()
    {
        int currMissionNo = mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo;
        if (currMissionNo == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ignores completions for other chapters and for chapters still locked.
    /// </summary>
    private void SceneDownloadComplete(int chapterNo_)
    {
        if (ChapterNo == chapterNo_ && IsChapterUnlocked())
        {
            HandleScreeStatusChange(ChapterStatus.ACTIVE);
        }
    }

    /// <summary>
    /// Stores the status before calling the show method, so CurrChapterStatus already holds the new
    /// value while it runs.
    /// </summary>
    private void HandleScreeStatusChange(ChapterStatus chapterStatus_)
    {
        CurrChapterStatus = chapterStatus_;
        switch (CurrChapterStatus)
        {
            case ChapterStatus.ACTIVE:
                {
                    ShowActiveScreen();
                    break;
                }
            case ChapterStatus.DOWNLOAD:
                {
                    ShowDownLoadScreen();
                    break;
                }
            case ChapterStatus.LOCKED:
                {
                    ShowLockScreen();
                    break;
                }
        }
    }
    /// <summary>
    /// Refreshes the shared panel only when this card is the chapter currently in focus.
    /// </summary>
    private void ShowLockScreen()
    {
        mActiveObject.SetActive(false);
        _DownloadObject.SetActive(false);
        mLockObject.SetActive(true);
        if (ChapterDBManager.Instance.currentChapter == ChapterNo)
        {
            mUIMissionSelectionRef.UpdateStaticPanel();
        }

    }
    /// <summary>
    /// The lock object stays on beneath the download overlay; setting mIsDownloading starts the
    /// progress updates on the next Update.
    /// </summary>
    private void ShowDownLoadScreen()
    {
        mActiveObject.SetActive(false);
        mLockObject.SetActive(true);
        _DownloadObject.SetActive(true);
        mIsDownloading = true;
        if (ChapterDBManager.Instance.currentChapter == ChapterNo)
        {
            mUIMissionSelectionRef.UpdateStaticPanel();
        }

    }
    private void ShowActiveScreen()
    {
        mIsDownloading = false;
        mActiveObject.SetActive(true);
        mLockObject.SetActive(false);
        _DownloadObject.SetActive(false);
        for (int i = 0; i < mMissionTypeButtonContainerList.Count; i++)
        {

            // Type, icon and mission number are refreshed on each call, but every call also adds
            // another click listener to each button.
            mMissionTypeButtonContainerList[i].MissionTypeCom = ChapterDBManager.Instance.getMissionNameInAMissionCategory(ChapterNo, i);

            mMissionTypeButtonContainerList[i].IconImage.sprite = mMissionTypeIconImageContainer.Find(obj => obj.MissionTypeCom.Equals(mMissionTypeButtonContainerList[i].MissionTypeCom)).MainSprite;
            
            if (mMissionTypeButtonContainerList[i].MissionTypeCom == ChapterDBManager.MissionType.DAILY)
            {
                // DAILY buttons take their number from dailyMissionIndex for this chapter, while
                // other types start at the highest mission played.
                mCurrDailyMissionNumber = ChapterDBManager.Instance.dailyMissionIndex[ChapterNo];
                mCurrDailyMissionIndex = i;

                mMissionTypeButtonContainerList[i].CurrMissionNo = mCurrDailyMissionNumber;
            }
            else
            {
                mMissionTypeButtonContainerList[i].CurrMissionNo = ChapterDBManager.Instance.getMaxMissionPlayed(ChapterNo, i);
            }
            Button tempButton = mMissionTypeButtonContainerList[i].ButtonObject.GetComponent<Button>();
            // Copies i so each lambda keeps its own index instead of the loop variable's final
            // value.
            int tempindex = i;
            tempButton.onClick.AddListener(() => { MissionSelectionButtonClicked(tempindex); });
        }
        // Selects button 0 when no mission type was played before or another chapter is current,
        // and otherwise restores PreviousPlayedMissionType; during FTUE no automatic selection
        // happens.
        if (ChapterDBManager.Instance.PreviousPlayedMissionType == -1 || ChapterDBManager.Instance.currentChapter != ChapterNo)
        {
            if (!ChapterDBManager.Instance.ISFTUE())
            {
                MissionSelectionButtonClicked(0);
            
            }
        }
        else
        {
            if (!ChapterDBManager.Instance.ISFTUE())
            {
                MissionSelectionButtonClicked(ChapterDBManager.Instance.PreviousPlayedMissionType);
            }
        }
        // In FTUE, only chapter 0 runs the reduced single-button layout.
        if (ChapterDBManager.Instance.ISFTUE() && ChapterNo == 0)
        {
            HandleFTUE();
        }
        // The coroutine needs this object active, since StartCoroutine is called on this
        // component.
        if (IsFTUECompletedLevel())
        {
            StartCoroutine(HandleFTUECompletedLevelAnimation());
        }
    }


    //******UPDATE CLASS METHODS**************//


    public void UpdateDailyMissionTextTimer(bool isTimer = true)
    {
        if (isTimer)
        {

        }
    }
    public int GetCurrentMissionIndex()
    {
        return mCurrMissionindex;
    }

    /// <summary>
    /// Throws until a button has been selected, because mCurrMissionindex starts at -1.
    /// </summary>
    public int GetCurrentMissionNumber()
    {
        return mMissionTypeButtonContainerList[mCurrMissionindex].CurrMissionNo;
    }

    /// <summary>
    /// Compares against the button index found for the DAILY type in ShowActiveScreen.
    /// </summary>
    public bool IsDailyMissionselected()
    {
        if (mCurrMissionindex == mCurrDailyMissionIndex)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #region FTUE SCREEN FUNCTIONS
    /// <summary>
    /// Finds chapter 0's AGENT and COP category indices, the last match winning and 0 if none; true
    /// only when AGENT's highest mission played is exactly 2 and COP's is 0, e.g. 2 and 0 give
    /// true, 3 and 0 give false.
    /// </summary>
    bool IsFTUECompletedLevel()
    {
        int currMissionIndexOFLevel1 = 0;
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.AGENT)
            {
                currMissionIndexOFLevel1 = i;
            }
        }
        int currMissionIndexOfCOP = 0;
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.COP)
            {
                currMissionIndexOfCOP = i;
            }
        }
        if (ChapterDBManager.Instance.getMaxMissionPlayed(0, currMissionIndexOFLevel1) == 2 && ChapterDBManager.Instance.getMaxMissionPlayed(0, currMissionIndexOfCOP) == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Looks up chapter 0's AGENT index as IsFTUECompletedLevel does, then shows only that button,
    /// scaling it from zero to one with a popup sound, and hides every other button.
    /// </summary>
    void HandleFTUE()
    {
        int currMissionIndexOFLevel1 = 0;
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.AGENT)
            {
                currMissionIndexOFLevel1 = i;
            }
        }
        int currMissionIndexOfCOP = 0;
        for (int i = 0; i < ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0); i++)
        {
            if (ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.COP)
            {
                currMissionIndexOfCOP = i;
            }
        }
        if (ChapterDBManager.Instance.ISFTUE())
        {
            for (int i = 0; i < mMissionTypeButtonContainerList.Count; i++)
            {
                if (i == currMissionIndexOFLevel1)
                {
                    mMissionTypeButtonContainerList[i].ButtonObject.transform.localScale = Vector3.zero;
                    mMissionTypeButtonContainerList[i].ButtonObject.SetActive(true);
                    if (ChapterDBManager.Instance.ISFTUE())
                    {
                        mMissionTypeButtonContainerList[i].ButtonObject.transform.DOScale(Vector3.one, mScaleAnimDuration).SetEase(mScaleAnimEase);
                        SoundManager.Instance.PlayUISound(SoundManager.UISOUND.POPUP, false, 1.0f);
                    }
                    else
                    {
                        mMissionTypeButtonContainerList[i].ButtonObject.transform.localScale = Vector3.one;
                    }

                }
                else
                {
                    mMissionTypeButtonContainerList[i].ButtonObject.SetActive(false);
                }
            }
            if (!ChapterDBManager.Instance.ISFTUE())
            {
                MissionSelectionButtonClicked(currMissionIndexOFLevel1);
            }

        }


    }
    /// <summary>
    /// Hides all buttons, waits 0.3 seconds, then pops each back in one after another, each waiting
    /// mScaleAnimDuration, so three buttons take about 1.2 seconds; it reactivates buttons
    /// HandleFTUE had hidden.
    /// </summary>
    IEnumerator HandleFTUECompletedLevelAnimation()
    {
        for (int i = 0; i < mMissionTypeButtonContainerList.Count; i++)
        {
            mMissionTypeButtonContainerList[i].ButtonObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < mMissionTypeButtonContainerList.Count; i++)
        {
            mMissionTypeButtonContainerList[i].ButtonObject.transform.localScale = Vector3.zero;
            mMissionTypeButtonContainerList[i].ButtonObject.SetActive(true);
            mMissionTypeButtonContainerList[i].ButtonObject.transform.DOScale(Vector3.one, mScaleAnimDuration).SetEase(mScaleAnimEase);
            SoundManager.Instance.PlayUISound(SoundManager.UISOUND.POPUP, false, 1.0f);
            yield return new WaitForSeconds(mScaleAnimDuration);
        }
        yield return null;
    }
    #endregion

}
