/*
 * Keeps a UI mark placed over a world target each frame and reports whether the screen centre
 * falls inside the mark's polygon collider. SetTarget must supply the camera and target before
 * Update uses them.
 */
using UnityEngine;

/// <summary>
/// Precision mark handler: keeps the mark over its target on the UI canvas
/// </summary>
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(PolygonCollider2D))]
public class PrecisionMarkHandler : MonoBehaviour
{
    Transform mTargetTransform;
    public Transform TargetTransform
    {
      get { return mTargetTransform; }
    }

    bool mIsActive;
    public bool IsActive
    {
        get { return mIsActive; }
    }

    RectTransform mRectTrans;
    Vector3 mScreenPoint;
    RectTransform mCanvas;

    Camera mCam;

    Vector2 mViewportPosition = Vector2.zero;
    Vector2 mWorldObject_ScreenPosition = Vector2.zero;

    PolygonCollider2D mPolyCollider;

    [SerializeField] GameObject _FTUETEXT;

    void Start()
    {
        mRectTrans = GetComponent<RectTransform>();
        mCanvas = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        mPolyCollider = GetComponent<PolygonCollider2D>();

        // The centre is captured once at Start, so later screen size changes are not reflected in
        // CanDie.
        mScreenCenter.x = Screen.width / 2f;
        mScreenCenter.y= Screen.height/2f;

        if (ChapterDBManager.Instance != null && ChapterDBManager.Instance.IsPowerUpFTUEMission() )
        {
            _FTUETEXT.SetActive( true );
        }
    }

    void Update()
    {
        // Projects a point 0.9 units up the target's local Y axis into viewport space, where 0 to
        // 1 spans the camera view.
        mViewportPosition = mCam.WorldToViewportPoint(mTargetTransform.TransformPoint(0,0.9f,0));

        // Converts viewport coordinates to an offset from the canvas centre. For example, on a
        // 1920×1080 canvas, viewport (0.75, 0.5) becomes (480, 0).
        mWorldObject_ScreenPosition.x = (mViewportPosition.x * mCanvas.sizeDelta.x) - (mCanvas.sizeDelta.x * 0.5f);
        mWorldObject_ScreenPosition.y = (mViewportPosition.y * mCanvas.sizeDelta.y) - (mCanvas.sizeDelta.y * 0.5f);

        mRectTrans.anchoredPosition = mWorldObject_ScreenPosition;
    }

    public void SetTarget(Transform targetTrans_ , Camera cam_)
    {
        mIsActive = true;
        mCam = cam_;
        mTargetTransform = targetTrans_;
    }

    /// <summary>
    /// Disabling the object also stops Update until it is enabled again.
    /// </summary>
    public void HideMark()
    {
        mIsActive = false;
        gameObject.SetActive(false);
    }

    Vector2 mScreenCenter;

    /// <summary>
    /// True when the cached screen centre lies inside the mark's polygon collider.
    /// </summary>
    public bool CanDie()
    {
        return mPolyCollider.OverlapPoint(mScreenCenter );
    }

    private bool IsPowerUpFTUEMission()
    {
        if (ChapterDBManager.Instance != null)
        {
            ChapterDBManager.MissionType n = ChapterDBManager.Instance.getMissionNameInAMissionCategory(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex);
            if (ChapterDBManager.Instance.currentChapter == 0 && (int)n == 0 && ChapterDBManager.Instance.currentMission == 2)
            {////first chapter,first mission mission 3 is power up FTUE
                return true;
            }
        }

        return false;
    }
}
