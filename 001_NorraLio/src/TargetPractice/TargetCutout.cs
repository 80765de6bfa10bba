/*
 * Runs one pop-up shooting target. Spwan shows the child model matching CutOutTypeRef, places the
 * object at the first entry of CurrLocationConatainer, slides it up from 1.2 units below with a
 * DOTween move, and enables its child colliders when it arrives. MovementTypeRef picks what
 * follows: Static stays put, Disappear sinks after a random timer counted down in Update, Movable
 * ping-pongs toward the last location, and MovableWithDisappear travels there once and then sinks.
 * A hit comes through OnKill, which reports to GameManager and plays either an Animator trigger or
 * a tipping rotation. The sink and the rotation both end in OnComplete, which parks the object at
 * GameManager's reset pose and hands it back through OnCutOutAnimCompleted.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace TargetPractice
{
    public class TargetCutout : MonoBehaviour
    {
        /// <summary>
        /// Pairs a cutout type with the child model shown for it; Serializable so the list of these
        /// can be edited in the Inspector.
        /// </summary>
        [System.Serializable]
        public class CutoutObjectContainer
        {
            [SerializeField]
            private GameManager.CutOutType _CutoutTypeRef;
            [SerializeField]
            private GameObject _CutOutObject;

            public GameManager.CutOutType CutoutTypeRef
            {
                get
                {
                    return _CutoutTypeRef;
                }
                set
                {
                    _CutoutTypeRef = value;
                }
            }

            public GameObject CutOutObject
            {
                get
                {
                    return _CutOutObject;
                }
                set
                {
                    _CutOutObject = value;
                }
            }
        }

        /// <summary>
        /// DisplayCutOutByType scans every entry; if two entries share a type, both models are
        /// shown and the later one is returned.
        /// </summary>
        [SerializeField]
        private List<CutoutObjectContainer> _CutoutObjectContainerList = new List<CutoutObjectContainer>();

        private bool mIsActive = false;
        [SerializeField]
        private GameObject _DustParticlePrefab;
        public bool IsActive
        {
            get
            {
                return mIsActive;
            }
            set
            {
                mIsActive = value;
            }
        }
        private GameManager.CutOutType mCutOutTypeRef;
        public GameManager.CutOutType CutOutTypeRef
        {
            get
            {
                return mCutOutTypeRef;
            }
            set
            {
                mCutOutTypeRef = value;
            }
        }
        private GameManager.MoveMentType mMovementTypeRef;
        public GameManager.MoveMentType MovementTypeRef
        {
            get
            {
                return mMovementTypeRef;
            }
            set
            {
                mMovementTypeRef = value;
            }
        }

        /// <summary>
        /// Route points: index 0 is where the target spawns and the last index is where movable
        /// targets travel to; Reset clears their LocationLocked flags and empties the list.
        /// </summary>
        private List<LocationDataContainer> mCurrLocationConatainer = new List<LocationDataContainer>();
        public List<LocationDataContainer> CurrLocationConatainer
        {
            get
            {
                return mCurrLocationConatainer;
            }
            set
            {
                mCurrLocationConatainer = value;
            }
        }
        /// <summary>
        /// Gates the countdown in Update; it is set only by Spwan for the Disappear type.
        /// </summary>
        private bool mStartTimer = false;
        private float mDisappearTimer = 0;
        private Tween mMoveTween;
        private Tween mSpawnTween;
        private Tween mRotateTween;
        private Tween mDisapearTween;
        /// <summary>
        /// Set by OnKill so a later PlayDisppearTween call does nothing for a target that was hit.
        /// </summary>
        private bool mIsKilled = false;
        Vector3 mFinalSpwanPos = Vector3.zero;
        private GameObject mCurrCutout;

        // Start is called before the first frame update
        void Start()
        {
            // Hides every model so that only the one Spwan picks is visible.
            for (int i = 0; i < _CutoutObjectContainerList.Count; i++)
            {
                _CutoutObjectContainerList[i].CutOutObject.SetActive(false);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (mStartTimer)
            {
                // For example, a 2 second timer at 60 fps (deltaTime about 0.0167) drops below
                // zero after about 120 frames. The flag is cleared first so the sink starts once.
                mDisappearTimer -= Time.deltaTime;
                if (mDisappearTimer < 0)
                {
                    mStartTimer = false;

                    PlayDisppearTween();
                }
            }
        }

        /// <summary>
        /// Function to move cutout to first loction and select cutout by type
        /// </summary>
        public void Spwan()
        {
            mCurrCutout = DisplayCutOutByType(CutOutTypeRef);
            IsActive = true;
            mIsKilled = false;
            // Colliders stay off during the rise so the target can't be hit before it is seated;
            // each movement case turns them back on when the rise completes.
            TurnOffAllColliders();
            float duration = .25f;

            // The rotation is set before transform.up is read below, so the offset follows the
            // final facing.
            transform.rotation = GameManager.Instance.CutOutFinalRotation;

            /// <summary> First it will move to first location then will tween accoring to location converted to tween </summary>

            transform.position = mCurrLocationConatainer[0].LocationPos;
            mFinalSpwanPos = transform.position;
            // Starts 1.2 units down the local up axis. With up = (0,1,0) and a final position of
            // (3,0,5), it starts at (3,-1.2,5) and rises over 0.25 s.
            transform.position = transform.position + (-transform.up * 1.2f);
            switch (MovementTypeRef)
            {

                case GameManager.MoveMentType.Static:

                    mSpawnTween = transform.DOMove(mFinalSpwanPos, duration).SetEase(Ease.Linear).
                        OnComplete(() =>
                        {
                            TurnOnAllColliders();
                        });
                    break;

                case GameManager.MoveMentType.Disappear:

                    mSpawnTween = transform.DOMove(mFinalSpwanPos, duration).SetEase(Ease.Linear).
                        OnComplete(() =>
                        {
                            TurnOnAllColliders();
                        });

                    // The timer begins at spawn, so the 0.25 s rise counts against it.
                    mDisappearTimer = Random.Range(GameManager.Instance.CurrLevelDataContainer.MinDisappearTime, GameManager.Instance.CurrLevelDataContainer.MaxDisappearTime);
                    mStartTimer = true;
                    break;

                case GameManager.MoveMentType.Movable:

                    mSpawnTween = transform.DOMove(mFinalSpwanPos, duration).SetEase(Ease.Linear).
                        OnComplete(() =>
                        {
                            // Yoyo loops run back and forth between the spawn point and the last
                            // location, with a leg time taken from GetDuration.
                            mMoveTween = transform.DOMove(mCurrLocationConatainer[mCurrLocationConatainer.Count - 1].LocationPos, GetDuration(mCurrLocationConatainer[0].LocationPos, mCurrLocationConatainer[mCurrLocationConatainer.Count - 1].LocationPos)).SetEase(Ease.Linear).SetLoops(10000, LoopType.Yoyo);
                            TurnOnAllColliders();
                        });
                    break;

                case GameManager.MoveMentType.MovableWithDisappear:

                    mSpawnTween = transform.DOMove(mFinalSpwanPos, duration).SetEase(Ease.Linear).
                        OnComplete(() =>
                        {
                            // A single pass toward the last location, after which the target sinks
                            // out.
                            mMoveTween = transform.DOMove(mCurrLocationConatainer[mCurrLocationConatainer.Count - 1].LocationPos, GetDuration(mCurrLocationConatainer[0].LocationPos, mCurrLocationConatainer[mCurrLocationConatainer.Count - 1].LocationPos)).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    PlayDisppearTween();
                                });
                            TurnOnAllColliders();
                        });
                    break;
            }
        }

        /// <summary>
        /// Shows the matching model and hides the rest; returns null when no entry has the
        /// requested type.
        /// </summary>
        private GameObject DisplayCutOutByType(GameManager.CutOutType cutOutType_)
        {
            GameObject cutOutObject = null;
            for (int i = 0; i < _CutoutObjectContainerList.Count; i++)
            {
                if (_CutoutObjectContainerList[i].CutoutTypeRef == cutOutType_)
                {
                    _CutoutObjectContainerList[i].CutOutObject.SetActive(true);
                    cutOutObject = _CutoutObjectContainerList[i].CutOutObject;
                }
                else
                {
                    _CutoutObjectContainerList[i].CutOutObject.SetActive(false);
                }
            }
            return cutOutObject;
        }

        public void TurnOffAllColliders()
        {
            // GetComponentsInChildren without includeInactive skips inactive objects, so colliders
            // on hidden models are left as they are.
            Collider[] _childColliders = this.GetComponentsInChildren<Collider>();
            foreach (Collider col in _childColliders)
            {
                col.enabled = false;
            }
        }

        public void TurnOnAllColliders()
        {
            Collider[] _childColliders = this.GetComponentsInChildren<Collider>();
            foreach (Collider col in _childColliders)
            {
                col.enabled = true;
            }
        }

        /// <summary>
        /// Last step of both the sink and the kill-rotation paths: it stops tweens and parks the
        /// object, but it keeps CurrLocationConatainer, unlike Reset.
        /// </summary>
        private void OnComplete()
        {
            IsActive = false;
            mStartTimer = false;
            mDisappearTimer = 0;
            KillAllTween();
            this.gameObject.transform.position = GameManager.Instance.ResetPos;
            this.gameObject.transform.rotation = Quaternion.identity;
            GameManager.Instance.OnCutOutAnimCompleted(this);
        }

        /// <summary>
        /// Parks the target and releases its locations without calling
        /// GameManager.OnCutOutAnimCompleted.
        /// </summary>
        public void Reset()
        {
            KillAllTween();

            for (int i = 0; i < CurrLocationConatainer.Count; i++)
            {
                CurrLocationConatainer[i].LocationLocked = false;
            }
            IsActive = false;
            CurrLocationConatainer.Clear();
            mStartTimer = false;
            mDisappearTimer = 0;
            this.gameObject.transform.position = GameManager.Instance.ResetPos;
            this.gameObject.transform.rotation = Quaternion.identity;
        }
        /// <summary>
        /// Hits are ignored while the sink tween is playing, so a target that is already going down
        /// can't be scored.
        /// </summary>
        public void OnKill(bool headshot_ = false)
        {
            if (mDisapearTween != null)
            {
                if (mDisapearTween.IsPlaying())
                {
                    return;
                }
            }
            mIsKilled = true;
            TurnOffAllColliders();
            GameManager.Instance.OnKill(headshot_, CutOutTypeRef);
            // Tips the target back 90 degrees about its local X axis from its current rotation.
            Quaternion toRoatation = transform.rotation * Quaternion.Euler(-90, 0, 0);
            KillAllTween();
            // With an Animator, only a "Head" or "Body" trigger fires, and nothing in this method
            // calls OnKillAnimationCompleted.
            if (mCurrCutout.GetComponent<Animator>() != null)
            {
                if (headshot_)
                {
                    mCurrCutout.GetComponent<Animator>().SetTrigger("Head");
                }
                else
                {
                    mCurrCutout.GetComponent<Animator>().SetTrigger("Body");
                }
            }
            else
            {
                // Turns over 0.5 s, then finishes through OnKillAnimationCompleted.
                mRotateTween = transform.DORotate(toRoatation.eulerAngles, 0.5f, RotateMode.Fast).OnComplete(OnKillAnimationCompleted);
            }
        }

        public void OnKillAnimationCompleted()
        {
            // When the game is over, GameManager resets all cutouts before this one runs its own
            // OnComplete.
            if (GameManager.Instance.IsGameOver)
            {
                GameManager.Instance.ResetAllCutOut();
            }
            OnComplete();
        }

        /// <summary>
        /// Return speed of cutout depending on the speed value of current level
        /// </summary>
        private float GetDuration(Vector3 startPos_, Vector3 endPos_)
        {
            // Maps a random percentage onto the level's speed range, returning seconds per leg.
            // Example: max 4 and min 1 give a range of 3; a currPer of 50 gives 4 - 3 * 0.5 = 2.5.
            // A higher percentage means a shorter, faster leg.
            float tempRange = GameManager.Instance.LevelDataRef.MovementMaxSpeed - GameManager.Instance.LevelDataRef.MovementMinSpeed;
            // The result is assigned to an int, so the int overload is used, and its upper bound
            // is exclusive.
            int currPer = Random.Range(GameManager.Instance.CurrLevelDataContainer.MinMovementSpeed, GameManager.Instance.CurrLevelDataContainer.MaxMovementSpeed);
            float newValue = GameManager.Instance.LevelDataRef.MovementMaxSpeed - (tempRange * (currPer / 100.0f));
            return newValue;
        }

        private void PlayDisppearTween()
        {
            // A target that was hit runs its kill path instead of sinking.
            if (mIsKilled)
            {
                return;
            }
            // Mirrors the spawn rise: it moves 1.2 units down the local up axis over 0.25 s, then
            // calls OnComplete.
            Vector3 tempPos = transform.position + (-transform.up * 1.2f);
            mDisapearTween = transform.DOMove(tempPos, 0.25f).SetEase(Ease.Linear).OnComplete(() =>
            {
                OnComplete();
            });
        }

        /// <summary>
        /// The null checks cover tweens that were never created, such as the move tween of a Static
        /// target.
        /// </summary>
        private void KillAllTween()
        {
            if (mMoveTween != null)
            {
                mMoveTween.Kill();

            }
            if (mSpawnTween != null)
            {
                mSpawnTween.Kill();
            }

            if (mRotateTween != null)
            {
                mRotateTween.Kill();
            }

            if (mDisapearTween != null)
            {
                mDisapearTween.Kill();
            }
        }

        public void PlayParticle(Vector3 pos_)
        {
            // Spawns the dust effect at pos_ with no parent, and nothing here removes it.
            Instantiate(_DustParticlePrefab, pos_, Quaternion.identity);
        }
    }
}
