/*
 * Runs a five-step in-game tutorial. A single counter, mTutorialActionCounter, decides which tip
 * GameObject and which HUD controls are visible, and each completed player action advances it
 * through OnActionComplete, which then re-runs UpdateFTUE. The sequence starts when
 * DirectionalNavigationHandler reports Location_1 while the counter is 0, and that same callback
 * caches the HUD manager and camera handler that later steps rely on. Event callbacks subscribed
 * in OnEnable advance steps 1 and 2. Update and a timeout coroutine advance the drag steps 0 and
 * 3. Pausing the game hides the tutorial canvas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FTUE1 : MonoBehaviour
{
    /// <summary>
    /// Tip identifiers. DEFAULT is not a tip of its own: it tells ShowFTUEObject and HideFTUEObject
    /// to act on every container.
    /// </summary>
    public enum FTUE1Object
    {
        TIP_GUN,
        TIP_DRAGSEARCH,
        TIP_DRAGAIM,
        TIP_ZOOM,
        TIP_SHOOT,
        DEFAULT
    }

    /// <summary>
    /// Inspector-editable pairing of a tip identifier with the GameObject shown for it; both values
    /// are kept in private serialized fields so Unity saves them, and public properties expose them
    /// to code.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        private FTUE1Object _FTUE1ObjectType;
        public FTUE1Object FTUE1ObjectType
        {
            get
            {
                return _FTUE1ObjectType;
            }
            set
            {
                _FTUE1ObjectType = value;
            }
        }

        [SerializeField]
        private GameObject _FTUEObject;
        public GameObject FTUEObject
        {
            get
            {
                return _FTUEObject;
            }
            set
            {
                _FTUEObject = value;
            }
        }
    }

    /// <summary>
    /// Cached on first need through FindObjectOfType; every UpdateFTUE case and HideAllHudObject
    /// dereference it, so it must be found before step 0 runs.
    /// </summary>
    private InGameHudManager mInGameHudManagerRef;
    public InGameHudManager InGameHudManagerRef
    {
        get { return mInGameHudManagerRef; }
        set { mInGameHudManagerRef = value; }
    }

    private float Timespent = 0;

    /// <summary>
    /// Filled in the inspector; each FTUE1Object that a step shows or hides needs an entry here,
    /// because lookups take the first match through List.Find.
    /// </summary>
    [SerializeField]
    private List<FTUEObjectContainer> _FTUEObjectContainerList = new List<FTUEObjectContainer>();
    /// <summary>
    /// Current step, 0 through 4; UpdateFTUE switches on it and the callbacks compare against it so
    /// each event advances only its own step, while values above 4 show nothing new.
    /// </summary>
    private int mTutorialActionCounter = 0;

    CamHandler mCamHandlerRef;
    /// <summary>
    /// True while a drag step (0 or 3) waits for input; Update counts drag frames only while it is
    /// set, and clearing it both stops that counting and ends DetectTapCoroutine early.
    /// </summary>
    bool mDetectDrag = false;

    /// <summary>
    /// Seconds of unpaused real time after which a drag step completes on its own even if the
    /// player never drags.
    /// </summary>
    float mTapDelay = 8f;
    int CompleteCount = 0;
    /// <summary>
    /// Consecutive frames with a non-zero camera drag speed; any still frame resets it to 0.
    /// </summary>
    int mDragCnt = 0;

    void Start()
    {
        HideFTUEObject(FTUE1Object.DEFAULT);
    }

    void Update()
    {
        // Relies on mCamHandlerRef, which the Location_1 callback looks up before step 0 sets
        // mDetectDrag. A drag must last 11 frames in a row, about 0.18 s at 60 fps, so a touch
        // that stops after 5 frames resets the count and does not complete the step.
        if (mDetectDrag)
        {
            if (mCamHandlerRef.DragSpeedVector.x != 0 || mCamHandlerRef.DragSpeedVector.y != 0)
            {
                mDragCnt++;
            }
            else
            {
                mDragCnt = 0;
            }

            if (mDragCnt > 10)
            {
                // Cleared before completing so this block cannot fire again on the next frame, and
                // so the pending timeout coroutine exits instead of completing the step a second
                // time.
                mDetectDrag = false;
                OnActionComplete();
            }
        }

        Timespent += Time.deltaTime;
    }

    void OnEnable()
    {
        InGameHudManager.OnScopeValueChange += CbOnHudScopeValueChange;
        InGameHudManager.OnHudButtonClick += CbOnHudButtonClick;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent += CbOnUmbrellaButtonClicked;
        DirectionalNavigationHandler.OnLocationSelected += CbOnNavigationArrowClicked;
        DirectionalNavigationHandler.OnLocationReached += CbOnLocationReached;
        InGameHudManager.OnGamePause += CbOnGamePause;
    }

    void OnDisable()
    {
        InGameHudManager.OnScopeValueChange -= CbOnHudScopeValueChange;
        InGameHudManager.OnHudButtonClick -= CbOnHudButtonClick;
        UmbrellaMenu.OnUmbrellaButtonClickedEvent -= CbOnUmbrellaButtonClicked;
        DirectionalNavigationHandler.OnLocationSelected -= CbOnNavigationArrowClicked;
        DirectionalNavigationHandler.OnLocationReached -= CbOnLocationReached;
        InGameHudManager.OnGamePause -= CbOnGamePause;
    }

    void CbOnHudScopeValueChange(float value_)
    {
        // Any non-zero scope value counts as zooming, but it advances the tutorial only while step
        // 2, the zoom tip, is showing.
        if (value_ != 0f)
        {
            if (mTutorialActionCounter == 2)
            {
                OnActionComplete();
            }
        }

    }

    void CbOnHudButtonClick(string buttonName_)
    {

        if (buttonName_ == InGameHudManager.HudObjects.ShootButton.ToString())
        {
            // At the final step a shoot press hides every tip without incrementing the counter, so
            // the tutorial stays at 4 and any later shot simply hides them again.
            if (mTutorialActionCounter == 4)
            {
                HideFTUEObject(FTUE1Object.DEFAULT);
            }
        }
    }

    void CbOnUmbrellaButtonClicked(HeroScript.WeaponType weaponType_, System.Object subType_)
    {
        // The counter check lets choosing the gun advance only step 1.
        if (weaponType_ == HeroScript.WeaponType.Gun && mTutorialActionCounter == 1)
        {
            OnActionComplete();
        }
    }

    void CbOnUIEnterAnimationEnded()
    {
        // Lazily caches the HUD manager once the UI state machine is on the HUD screen; an
        // existing reference is kept.
        if (NorraLio.GameStateMachine.StateController.Instance.CurrentState == UIScreenState.HUD)
        {
            if (mInGameHudManagerRef == null)
            {
                if (FindObjectOfType<InGameHudManager>() != null)
                {
                    mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
                }
            }
        }
    }

    void CbOnNavigationArrowClicked(Vector3 point_)
    {
    }

    void CbOnLocationReached(string id_)
    {
        // Both references are looked up on reaching Location_1, before UpdateFTUE needs them;
        // references already found are not replaced.
        if (id_ == "Location_1")
        {
            if (mInGameHudManagerRef == null)
            {
                if (FindObjectOfType<InGameHudManager>() != null)
                {
                    mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
                }
            }

            if (mCamHandlerRef == null)
            {
                if (FindObjectOfType<CamHandler>() != null)
                {
                    mCamHandlerRef = FindObjectOfType<CamHandler>();
                }
            }
        }

        // Step 0 starts on reaching Location_1 only while the counter is still 0; once a step has
        // completed, reaching it again changes nothing.
        if (mTutorialActionCounter == 0)
        {
            if (id_ == "Location_1")
            {
                UpdateFTUE();
            }
        }
    }

    void CbOnGamePause(bool pause_)
    {
        // Expects a CanvasGroup on this GameObject; alpha 0 with interactable off hides the tips
        // and blocks their input while paused, and resuming restores both.
        if (pause_)
        {
            GetComponent<CanvasGroup>().alpha = 0;
            GetComponent<CanvasGroup>().interactable = false;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 1;
            GetComponent<CanvasGroup>().interactable = true;
        }
    }

    /// <summary>
    /// Applies the layout for the current step: each case first hides the managed HUD controls and
    /// all tips, then reveals only the controls that step uses plus its tip. Analytics step numbers
    /// are the counter plus one, so case 1 logs Step 2, and case 0 logs nothing.
    /// </summary>
    void UpdateFTUE()
    {
        Debug.Log("FTUE Completed Action :- " + mTutorialActionCounter);


        switch (mTutorialActionCounter)
        {
            case 0:
                {
                    HideAllHudObject();
                    HideFTUEObject(FTUE1Object.DEFAULT);

                    ShowFTUEObject(FTUE1Object.TIP_DRAGSEARCH);
                    mDetectDrag = true;
                    // Starts the timeout, so if the player never drags within mTapDelay unpaused
                    // seconds the coroutine completes step 0 anyway.
                    StartCoroutine(DetectTapCoroutine(mTapDelay));
                }
                break;
            case 1:
                {
                    HideAllHudObject();
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.GunButtonObject);
                    HideFTUEObject(FTUE1Object.DEFAULT);

                    ShowFTUEObject(FTUE1Object.TIP_GUN);
                    CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>() { { "Step", 2 } });
                } 
                break;
            case 2:
                {
                    HideAllHudObject();
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    HideFTUEObject(FTUE1Object.DEFAULT);

                    ShowFTUEObject(FTUE1Object.TIP_ZOOM);
                    CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>() { { "Step", 3 } });
                }
                break;
            case 3:
                {
                    HideAllHudObject();
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    HideFTUEObject(FTUE1Object.DEFAULT);

                    ShowFTUEObject(FTUE1Object.TIP_DRAGAIM);
                    mDetectDrag = true;
                    CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>() { { "Step", 4 } });

                    // Stops any earlier timeout still running, so only this step's own timer can
                    // complete step 3.
                    StopAllCoroutines();
                    StartCoroutine(DetectTapCoroutine(mTapDelay));
                }
                break;
            case 4:
                {
                    HideAllHudObject();
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
                    mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ShootButton);
                    HideFTUEObject(FTUE1Object.DEFAULT);

                    ShowFTUEObject(FTUE1Object.TIP_SHOOT);
                    CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>() { { "Step", 5 } });
                }
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Increments the step and rebuilds the layout; the drag detection, the timeout and the gun and
    /// zoom callbacks each call it once per step they complete.
    /// </summary>
    public void OnActionComplete()
    {
        mTutorialActionCounter++;
        UpdateFTUE();
    }

    public void CbOnBeginDrag()
    {
    }

    #region UTILITY_FUNCTIONS
    /// <summary>
    /// DEFAULT activates every container's object; any other value activates the first container of
    /// that type, and if there is none, Find returns null and the member access throws.
    /// </summary>
    public void ShowFTUEObject(FTUE1Object ftueobjects_)
    {
        if (ftueobjects_ == FTUE1Object.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
        {
            _FTUEObjectContainerList.Find(obj => obj.FTUE1ObjectType == ftueobjects_).FTUEObject.SetActive(true);
        }
    }

    /// <summary>
    /// Deactivating counterpart of ShowFTUEObject; Start calls it with DEFAULT so no tip is visible
    /// before step 0.
    /// </summary>
    public void HideFTUEObject(FTUE1Object ftueobjects_)
    {
        if (ftueobjects_ == FTUE1Object.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
        {
            _FTUEObjectContainerList.Find(obj => obj.FTUE1ObjectType == ftueobjects_).FTUEObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the ten HUD controls the tutorial manages so each step can re-show only what it needs;
    /// requires mInGameHudManagerRef to be set.
    /// </summary>
    private void HideAllHudObject()
    {
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
        mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
    }
    #endregion

    #region COROUTINES
    /// <summary>
    /// Adds unscaled time only on frames where Time.timeScale is non-zero, so a pause freezes the
    /// timer; at 60 fps an 8-second delay takes about 480 unpaused frames. It exits early without
    /// completing when mDetectDrag has been cleared, because a drag has already advanced the step.
    /// </summary>
    private IEnumerator DetectTapCoroutine(float time_)
    {
        float counter = 0;
        while (counter < time_)
        {
            if (Time.timeScale != 0f)
            {
                counter += Time.unscaledDeltaTime;

                if (mDetectDrag == false)
                {
                    yield break;
                }
            }

            yield return null;
        }

        // Rechecked after the loop so that a drag which completed the step on the last frame does
        // not also trigger completion here.
        if (mDetectDrag)
        {
            mDetectDrag = false;
            OnActionComplete();
        }
        yield break;
    }

    /// <summary>
    /// Waits time_ seconds of unpaused unscaled time, then completes the step only if the tutorial
    /// is still on step 3.
    /// </summary>
    private IEnumerator DragAimCoroutine(float time_)
    {
        float counter = 0;
        while (counter < time_)
        {
            if (Time.timeScale != 0f)
            {
                counter += Time.unscaledDeltaTime;
            }

            yield return null;
        }

        if (mTutorialActionCounter == 3)
        {
            OnActionComplete();
        }
        yield break;
    }
    #endregion

}
