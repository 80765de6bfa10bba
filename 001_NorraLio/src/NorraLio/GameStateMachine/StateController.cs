/*
 * Drives the game's screen flow by firing Animator triggers and loading scenes first when a state
 * needs a different one. SetState either fires the trigger at once or, if the new state's scene
 * tag differs from the current one, queues a single-mode load of that tag's first scene. Update
 * runs the queued load and fires the trigger once it is done. A second path preloads every scene
 * of NextSceneState additively, with activation held, through StartNextSceneLoad, then unloads the
 * scene that was active and fires the trigger. Screens read CurrentEventSystem and
 * CurrentUIScreenRef from the one shared instance.
 */
using NorraLio.AssetBundles;
using NorraLio.Processes;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.GameStateMachine
{
    [RequireComponent(typeof (Animator))]
    public class StateController : MonoBehaviour
    {
        /// <summary>
        /// Shared instance, set by the first Awake or found lazily by Instance.
        /// </summary>
        private static StateController sInstance;

        private StateInfo mCurrentState;
        private StateInfo mPreviousState;
        /// <summary>
        /// Stored by callers through CachedState so that SetCachedState can return to it later.
        /// </summary>
        private StateInfo mCachedState;
        /// <summary>
        /// Target of the additive preload path; Update advances that path only while this is set.
        /// </summary>
        private StateInfo mNextSceneState;
        /// <summary>
        /// State whose trigger waits until the single-mode scene load finishes.
        /// </summary>
        private StateInfo mSceneState;

        private Animator mAnimator;

        private GroupLoadProcess mMultiLoadProc;
        private SceneLoadProcess mSingleLoadProc;

        /// <summary>
        /// Scene that was active when the additive load started; it is unloaded once the new scenes
        /// are in.
        /// </summary>
        private Scene mLoaderScene;
        private bool mSceneCleaned;

        private UnityEngine.EventSystems.EventSystem mCurrentEventSystem;

        private UIScreen mCurrentUIScreenRef;

        public static StateController Instance
        {
            get
            {
                // Lets callers that run before this object's Awake still reach an existing
                // controller.
                if (sInstance == null)
                {
                    sInstance = FindObjectOfType<StateController> ();
                }

                return sInstance;
            }
        }

        void Awake()
        {
            // The first instance survives scene loads, and any later copy destroys its GameObject,
            // so only one controller stays alive.
            if (sInstance == null)
            {
                sInstance = this;
                DontDestroyOnLoad (this);
            }
            else
            {
                if (this != sInstance)
                {
                    Destroy (this.gameObject);
                }
            }
        }

        public UnityEngine.EventSystems.EventSystem CurrentEventSystem { 
            get
            {
                return mCurrentEventSystem;
            }
            set
            {
                mCurrentEventSystem = value;
            }
        }

        public StateInfo CurrentState
        {
            get { return mCurrentState; }
        }

        public StateInfo PreviousState
        {
            get { return mPreviousState; }
        }

        public StateInfo CachedState
        {
            get { return mCachedState; }
            set { mCachedState = value; }
        }

        public UIScreen CurrentUIScreenRef
        {
            get{ return mCurrentUIScreenRef; }
            set{ mCurrentUIScreenRef = value; }
        }
        #region UNITY_CALLBACKS

        void Start()
        {
            mAnimator = GetComponent<Animator>();

            CurrentEventSystem = UnityEngine.EventSystems.EventSystem.current;
        }

        void Update()
        {
            // A pending single-mode load takes priority, so a queued additive load waits until it
            // ends.
            if (mSingleLoadProc != null)
            {
                if (!mSingleLoadProc.IsStarted)
                {
                    mSingleLoadProc.Start();
                }
                else if (mSingleLoadProc.IsDone)
                {
                    mSingleLoadProc = null;

                    SetStateInternal(mSceneState);
                    mSceneState = null;
                }
            }
            else if (mMultiLoadProc != null && NextSceneState != null)
            {
                if (!mMultiLoadProc.IsStarted)
                {
                    // Records the scene to remove, because additive loads leave it open.
                    mLoaderScene = SceneManager.GetActiveScene();
                    mMultiLoadProc.Start();
                }
                else if (mMultiLoadProc.IsLoaded && !mMultiLoadProc.IsDone)
                {
                    // Activation is held until every scene reaches the 0.9 loaded mark, so the
                    // scenes activate together.
                    mMultiLoadProc.AllowSceneActivation = true;
                }
                else if (mMultiLoadProc.IsDone && !mSceneCleaned)
                {
                    // Unloads the old scene one frame and fires the trigger on a later frame,
                    // after mSceneCleaned is set.
                    SceneManager.UnloadScene(mLoaderScene.name);
                    mSceneCleaned = true;
                }
                else if (mSceneCleaned)
                {
                    mMultiLoadProc = null;
                    mSceneCleaned = false;

                    SetStateInternal(NextSceneState);
                    NextSceneState = null;
                }
            }
        }

        #endregion // UNITY_CALLBACKS
        #region PUBLIC_INTERFACE

        public void SetState(StateInfo state_)
        {
            // A null current state counts as a scene change, so the first call always loads a
            // scene.
            if (CurrentState == null || state_.StateSceneTag != CurrentState.StateSceneTag)
            {
                // Only the first scene of the tag is loaded here, and it replaces everything in
                // single mode.
                SceneInfoItem sceneInfoItem = state_.StateSceneTag.SceneInfos [0];

                if (!sceneInfoItem.IsBundleScene)
                {
                    mSingleLoadProc = new BuildSceneLoadProcess(sceneInfoItem.SceneName);
                }
                else
                {
                    mSingleLoadProc = BundleManager.Instance.GetLoadSceneProcess(sceneInfoItem.BundleName, sceneInfoItem.SceneName, LoadSceneMode.Single);
                }

                mSingleLoadProc.AllowSceneActivation = true;
                mSceneState = state_;
            }
            else
            {
                SetStateInternal(state_);
            }
        }

        void SetStateInternal(StateInfo state_)
        {
            mPreviousState = mCurrentState;
            mCurrentState = state_;
            // Previous state is saved before the trigger, so PreviousState reads as the state that
            // was left.
            mAnimator.SetTrigger(state_.StateHash);
        }

        public void SetCachedState()
        {
            SetState(CachedState);
        }

        public StateInfo NextSceneState
        {
            get { return mNextSceneState; }
            set { mNextSceneState = value; }
        }

        public float SceneLoadProgress
        {
            // Returns -1 when no additive load is pending, which keeps it apart from the real
            // range of 0 to 1.
            get { return mMultiLoadProc == null ? -1 : mMultiLoadProc.Progress; }
        }

        public void StartNextSceneLoad()
        {
            // Replaces any earlier group; Update only starts it once NextSceneState is set.
            mMultiLoadProc = GroupLoadProcess.Create();

            foreach (SceneInfoItem sceneInfoItem in NextSceneState.StateSceneTag.SceneInfos)
            {
                if (!sceneInfoItem.IsBundleScene)
                {
                    mMultiLoadProc.Add(new BuildSceneLoadProcess(sceneInfoItem.SceneName, LoadSceneMode.Additive));
                }
                else
                {
                    mMultiLoadProc.Add(BundleManager.Instance.GetLoadSceneProcess(sceneInfoItem.BundleName, sceneInfoItem.SceneName, LoadSceneMode.Additive));
                }
            }

            // Holds activation for the whole group and its children until Update releases it.
            mMultiLoadProc.AllowSceneActivation = false;
        }

        #endregion // PUBLIC_INTERFACE
    }

    public class StateInfo
    {
        private int mStateHash;
        private string mStateName;
        private SceneInfo mSceneTag;

        public StateInfo(string stateName_, SceneInfo sceneTag_)
        {
            mStateName = stateName_;
            // Hashes the name once, so SetTrigger receives an int instead of a string each time.
            mStateHash = Animator.StringToHash(stateName_);
            mSceneTag = sceneTag_;
        }

        public string StateName
        {
            get { return mStateName; }
        }

        public int StateHash
        {
            get { return mStateHash; }
        }

        public SceneInfo StateSceneTag
        {
            get { return mSceneTag; }
        }
    }
}
