/*
 * Turns a ScrollRect into a paged chapter carousel: each chapter is a 2048-unit screen, and the
 * content is tweened with DOTween to the chosen screen's offset. LoadChapters builds the chapter
 * screens and the position table, and UpdateScreenPos jumps to ChapterDBManager's current chapter.
 * The buttons or a long drag call HandleScreenChange. currScreenNo is 1-based while _ScreenPosList
 * and chapter numbers are 0-based, and it advances only when a move tween completes. New moves are
 * refused while a tween is playing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class SnapScrollrect : MonoBehaviour {
    private ScrollRect mScrollrect;
    private RectTransform mScrollRectTransform;
    private Tween mMoveTween;
    /// <summary>
    /// Direction of the move in flight, kept so OnAnimComplete can apply it to currScreenNo.
    /// </summary>
    private int mCurrDir;

    [SerializeField]
    private UIMissionSelection _UIMissionSelectionRef;
    public UIMissionSelection UIMissionSelectionRef {
        get {
            return _UIMissionSelectionRef;
        }
        set {
            _UIMissionSelectionRef = value;
        }
    }

    [SerializeField]
    private GameObject _PreviousButtonObject;
    [SerializeField]
    private GameObject _NextButtonObject;

    private Vector3 mPosContainer;
    private Vector3 mScaleContainer;
    private Quaternion mRotContainer;
    [SerializeField]
    private GameObject _ChapterScreenPrefab;
    [SerializeField]
    private GameObject _ScrollParent;

    /// <summary>
    /// Second UIMissionSelection reference, used only by LoadChapters to register chapters.
    /// Chapter-change notifications go through _UIMissionSelectionRef instead.
    /// </summary>
    [SerializeField]
    private UIMissionSelection _UIMissionSlectionRef;

    /// <summary>
    /// 1-based index of the screen being shown; screen n sits at _ScreenPosList[n - 1].
    /// </summary>
    public int currScreenNo = 1;
    public List<float> _ScreenPosList = new List<float>();


    Vector3 startPos;
    void Awake() {
        mScrollrect = GetComponent<ScrollRect>();
        mScrollRectTransform = mScrollrect.content;
    }


    void Update() {
        
    }

    public void OnNextbuttonClicked() {
        if (mMoveTween != null && mMoveTween.IsPlaying())
            return;


        HandleScreenChange(1);
    }

    public void OnPreviousbuttonClicked() {
        if (mMoveTween != null && mMoveTween.IsPlaying())
            return;


        HandleScreenChange(-1);
    }


    /// <summary>
    /// With resetscreen_ false, moves one screen in dir_ if CanMove allows it, notifying the
    /// mission selection first. With resetscreen_ true, it snaps back to the current screen without
    /// changing currScreenNo or the scroll rect's enabled state.
    /// </summary>
    void HandleScreenChange(int dir_, bool resetscreen_ = false) {

        if (!resetscreen_) {
            if (CanMove(dir_)) {

                mCurrDir = dir_;

                OnChapterChanged();


                // Free scrolling is switched off during the tween and switched back on in
                // OnAnimComplete.
                mScrollrect.enabled = false;
                mMoveTween = mScrollRectTransform.DOAnchorPos(new Vector2(-GetNextScreenPos(dir_), 0f), 0.1f)
                    .SetEase(Ease.Linear).OnComplete(() => OnAnimComplete());
            }
        }
        else {
            mMoveTween = mScrollRectTransform.DOAnchorPos(new Vector2(-GetCurrentScreenPos(), 0f), 0.1f)
                    .SetEase(Ease.Linear);
        }

    }

    bool CanMove(int dir_) {
        if (dir_ == 1) {
            // For example, with 3 chapters, moving forward is allowed from screens 1 and 2 but not
            // from screen 3.
            if (currScreenNo + 1 <= MissionDBManager.Instance.getNoOfChapters())
                return true;

            return false;
        }
        else if (dir_ == -1) {
            if (currScreenNo == 1)
                return false;

            return true;
        }

        // A dir_ of 0, or any value other than 1 and -1, is refused.
        return false;
    }

    void OnAnimComplete() {
        mScrollrect.enabled = true;
        currScreenNo += mCurrDir;
    }

    void OnChapterChanged() {
        // Called before the tween starts, so the arrow state reflects
        // ChapterDBManager.currentChapter as it stands after HandleChapterChange returns.
        _UIMissionSelectionRef.HandleChapterChange(mCurrDir);
        HandleChapterArrow();
    }

    public void HandleChapterArrow() {
        // During the first-time flow, both arrows are hidden and this object's Image stops
        // receiving raycasts.
        if (ChapterDBManager.Instance.ISFTUE()) {
            _PreviousButtonObject.SetActive(false);
            _NextButtonObject.SetActive(false);
            GetComponent<Image>().raycastTarget = false;
            return;
        }

        // With a single chapter, chapter 0 matches this first branch, so Next stays visible.
        if (ChapterDBManager.Instance.currentChapter == 0) {
            _PreviousButtonObject.SetActive(false);
            _NextButtonObject.SetActive(true);
        }
        else if (ChapterDBManager.Instance.currentChapter > 0 && ChapterDBManager.Instance.currentChapter < (MissionDBManager.Instance.getNoOfChapters() - 1)) {
            _PreviousButtonObject.SetActive(true);
            _NextButtonObject.SetActive(true);
        }
        else if (ChapterDBManager.Instance.currentChapter == (MissionDBManager.Instance.getNoOfChapters() - 1)) {
            _PreviousButtonObject.SetActive(true);
            _NextButtonObject.SetActive(false);
        }
    }

    float GetNextScreenPos(int dir_) {
        // Converts the 1-based target screen to a list index: moving +1 from screen 2 gives index
        // 2, which LoadChapters set to 4096.
        int index = currScreenNo + dir_;
        index--;
        return _ScreenPosList[index];
    }

    float GetCurrentScreenPos() {
        return _ScreenPosList[currScreenNo - 1];
    }

    /// <summary>
    /// Takes a 0-based index, unlike currScreenNo.
    /// </summary>
    float GetScreenPos(int screenNo_) {
        return _ScreenPosList[screenNo_];
    }


    public void OnMouseDragStart() {

        startPos = mScrollRectTransform.anchoredPosition;
    }

    public void OnMouseDragEnd() {
        if (mMoveTween != null && mMoveTween.IsPlaying())
            return;

        float startPosx = -startPos.x;
        float endPosx = -mScrollRectTransform.anchoredPosition.x;

        float dist_ = Mathf.Abs(endPosx - startPosx);



        int dirOfMovement_;

        // A drag over 100 units moves one screen in the drag direction; shorter drags snap back.
        // Sign of the difference in negated offsets gives +1 when moving further right in content terms.
        if (dist_ > 100) {
            dirOfMovement_ = (int)Mathf.Sign(endPosx - startPosx);
            HandleScreenChange(dirOfMovement_);
        }
        else {
            HandleScreenChange(0, true);
        }
    }
    public void LoadChapters(int noOfChapters) {
        float widthOfChapter = 2048f;
        // The content width is 2048 per chapter minus one screen; for example, 3 chapters give
        // 4096, which is the last screen's offset.
        _ScrollParent.GetComponent<RectTransform>().sizeDelta = new Vector2(widthOfChapter * (noOfChapters - 1), _ScrollParent.GetComponent<RectTransform>().sizeDelta.y);

        for (int i = 0; i < noOfChapters; i++) {
            // The prefab's local transform is copied onto each instance after reparenting, because
            // SetParent keeps the world position and would otherwise change the local values.
            mPosContainer = _ChapterScreenPrefab.GetComponent<RectTransform>().localPosition;
            mRotContainer = _ChapterScreenPrefab.GetComponent<RectTransform>().localRotation;
            mScaleContainer = _ChapterScreenPrefab.GetComponent<RectTransform>().localScale;

            GameObject newObject = Instantiate(_ChapterScreenPrefab, _ChapterScreenPrefab.transform.position, Quaternion.identity) as GameObject;


            newObject.transform.SetParent(_ScrollParent.transform);

            newObject.GetComponent<RectTransform>().localPosition = mPosContainer;
            newObject.GetComponent<RectTransform>().localRotation = mRotContainer;
            newObject.GetComponent<RectTransform>().localScale = mScaleContainer;

            // Names and ChapterNo differ by one: Chapter_1 has ChapterNo 0.
            newObject.name = ("Chapter_") + (i + 1);

            //Load the data for chapter
            newObject.GetComponent<MissionChapter>().ChapterNo = i;
            _UIMissionSlectionRef.mMissionChapterRefList.Add(newObject.GetComponent<MissionChapter>());

            _ScreenPosList.Add((i) * 2048);

        }

        // LoadData runs only after all chapters are created and registered. It runs on every child
        // of _ScrollParent, so each child there must carry a MissionChapter.
        for (int i = 0; i < _ScrollParent.transform.childCount; i++) {
            _ScrollParent.transform.GetChild(i).GetComponent<MissionChapter>().LoadData();
        }
    }

    public void UpdateScreenPos() {

        // Jumps without a tween, and sets currScreenNo to currentChapter + 1 to keep it 1-based.
        mScrollRectTransform.anchoredPosition = new Vector2(-GetScreenPos(ChapterDBManager.Instance.currentChapter), mScrollRectTransform.anchoredPosition.y);

        currScreenNo = (ChapterDBManager.Instance.currentChapter) + 1;
    }
}
