using System.Collections;
using NorraLio.GameStateMachine;
using UnityEngine;
using UnityEngine.UI;

namespace TargetPractice
{
    /// <summary>
    /// The shooting-range HUD that GameManager writes to: countdown, head and body shot counts
    /// against the level goals, crosshair and shoot button, and at the end of a round the result
    /// screen and the exit confirmation. It starts the first round once the cutout pool exists,
    /// the next level after a win and the same level again after a watched ad.
    /// </summary>
    public class TargetPracticeUI : MonoBehaviour
    {
        [SerializeField] Text _TimerText;
        [SerializeField] Text _HeadShotText;
        [SerializeField] Text _BodyShotText;
        [SerializeField] Text _HeadShotGoalText;
        [SerializeField] Text _BodyShotGoalText;
        [SerializeField] Button _ShootButton;
        [SerializeField] GameObject _CrosshairObject;
        [SerializeField] Color _CrossHairNormalColor = Color.white;
        [SerializeField] Color _CrossHairAimColor = Color.red;
        [SerializeField] ResultScreen _ResultScreen;
        [SerializeField] GameObject _ConfirmPopup;

        HeroScript mHeroRef;

        /// <summary>
        /// The hero comes from the hero scene loaded beside this one, so it is found, not set in
        /// the inspector.
        /// </summary>
        public HeroScript HeroRef {
            get {
                if (mHeroRef == null) {
                    mHeroRef = FindObjectOfType<HeroScript>();
                }
                return mHeroRef;
            }
        }
        public GameObject CrosshairObject {
            get {
                return _CrosshairObject;
            }
        }
        public Color CrossHairNormalColor {
            get {
                return _CrossHairNormalColor;
            }
        }
        public Color CrossHairAimColor {
            get {
                return _CrossHairAimColor;
            }
        }

        /// <summary>
        /// The pool holds as many cutouts as the busiest level keeps on the lanes. Its coroutine
        /// waits a frame after filling it, so the hero has started before the round does.
        /// </summary>
        IEnumerator Start () {
            int poolSize = 0;
            foreach (LevelDataContainer level in GameManager.Instance.LevelDataRef.LevelDataContainerList) {
                if (level.PopulationDensity > poolSize) {
                    poolSize = level.PopulationDensity;
                }
            }
            yield return StartCoroutine (GameManager.Instance.SpwanCutOutCoroutine (poolSize));
            StartLevel (GameManager.Instance.CurrentLevelNumber);
        }

        void StartLevel (int levelNo_) {
            GameManager.Instance.LoadLevel (levelNo_);
            GameManager.Instance.StartGame ();
        }

        /// <summary>
        /// Shows whole seconds left as mm:ss, like the mission timer; the last frame's overshoot
        /// below zero shows as 00:00.
        /// </summary>
        public void UpdateTimerText (float time_) {
            System.TimeSpan t = System.TimeSpan.FromSeconds (time_ > 0 ? time_ : 0);
            _TimerText.text = string.Format ("{0:00}:{1:00}", t.Minutes, t.Seconds);
        }

        public void UpdateHeadShotText (int count_) {
            _HeadShotText.text = count_.ToString ();
        }

        public void UpdateBodyShotText (int count_) {
            _BodyShotText.text = count_.ToString ();
        }

        public void EnableShootButton () {
            _ShootButton.interactable = true;
        }

        public void DisableShootButton () {
            _ShootButton.interactable = false;
        }

        /// <summary>
        /// Shows the goals of the level being loaded and clears the result screen and popup of
        /// the round before.
        /// </summary>
        public void InitHud (LevelDataContainer levelData_) {
            _HeadShotGoalText.text = levelData_.HeadShotKill.ToString ();
            _BodyShotGoalText.text = levelData_.NormalKill.ToString ();
            _ResultScreen.gameObject.SetActive (false);
            ShowConfirmPopup (false);
        }

        public void ShowResultScreen (bool isWon_) {
            _ResultScreen.gameObject.SetActive (true);
            _ResultScreen.ShowResultScreen (isWon_);
        }

        public void OnWinScreenNext () {
            StartLevel (GameManager.Instance.CurrentLevelNumber + 1);
        }

        /// <summary>
        /// The ad network reports a completed ad through GameManager.OnSuccessfullAdWatch.
        /// </summary>
        public void OnFailScreenWatchAd () {
            PokktAdapter.Instance.ShowRewardedAdAtMiniGame ();
        }

        public void OnSuccessFullAdWatched () {
            StartLevel (GameManager.Instance.CurrentLevelNumber);
        }

        public void ShowConfirmPopup (bool show_) {
            _ConfirmPopup.SetActive (show_);
        }

        /// <summary>
        /// The confirm popup's yes: the hero model goes back to its keeper and the game returns to
        /// SecondHome through the loading screen; SecondHome gives back the role the range borrowed.
        /// </summary>
        public void OnConfirmPopupYes () {
            GameHeroManager.Instance.GetBackToOriginalParent (false);
            StateController.Instance.NextSceneState = UIScreenState.SecondHome;
            StateController.Instance.SetState (UIScreenState.Loading);
        }
    }
}
