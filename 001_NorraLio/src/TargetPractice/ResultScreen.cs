/*
 * Drives the end-of-mission panel for a win or a loss, reading all counters and points from
 * GameManager.Instance. ShowResultScreen resets the texts and buttons, then starts a coroutine. On
 * a win it grows the panel with a DOTween scale, wires the win callbacks and runs a timed count-up
 * of each score row. On a loss it snaps the panel open and writes the texts directly. During the
 * count-up a tap button is active; the skip handler halts the counters and coroutines and writes
 * the final values at once, and on either win route the next-mission button unlocks only before
 * the last level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
namespace TargetPractice
{
    public class ResultScreen : MonoBehaviour
    {
        [SerializeField]
        private Text _MissionHeadingText;
        [SerializeField]
        private Text _NumberOfKillCountText;
        [SerializeField]
        private Text _NumberOfKillScoreText;
        [SerializeField]
        private Text _HeadShotCountText;
        [SerializeField]
        private Text _HeadShotScoreText;
        [SerializeField]
        private Text _TotalCountText;
        [SerializeField]
        private Text _TotalScoreText;
        [SerializeField]
        private Text _KillStreakCountText;
        [SerializeField]
        private Text _KillStreakScoreText;
        [SerializeField]
        private Text _KillStreakMultiplierCountText;
        [SerializeField]
        private Text _KillStreakMultiplierScoreText;
        [SerializeField]
        private Text _MissionScoreText;
        [SerializeField]
        private Text _GrandTotalText;

        [SerializeField]
        private GameObject _ButtonLeft;
        [SerializeField]
        private GameObject _ButtonRight;
        [SerializeField]
        private GameObject _ResultPanel;

        [SerializeField]
        private TargetPracticeUI _TargetPracticeUi;

        /// <summary>
        /// Active only while the win count-up runs; it is hidden again when the count-up ends or is
        /// skipped.
        /// </summary>
        [SerializeField]
        private Button _ResultScreenTapButton;


        #region Show Result Screen
        /// <summary>
        /// Resets the screen before the coroutine lays it out. The counters are re-enabled because
        /// a previous skip disabled them, and the panel goes to zero scale. Old listeners are
        /// removed so repeated calls do not stack callbacks, and both buttons are locked.
        /// </summary>
        public void ShowResultScreen(bool isWon_)
        {
            ResetAllText();
            EnableTapBtton(false);
            EnableAnimateScore(true);
            _ResultPanel.transform.localScale = Vector2.zero;

            // The level number is shown plus one and padded to two digits with "00", so level 0
            // reads MISSION 01.
            _MissionHeadingText.text = "MISSION " + (GameManager.Instance.CurrentLevelNumber + 1).ToString("00");
            _ButtonRight.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
            _ButtonLeft.GetComponentInChildren<Button>().onClick.RemoveAllListeners();

            _ButtonLeft.GetComponentInChildren<Button>().interactable = false;
            _ButtonRight.GetComponentInChildren<Button>().interactable = false;
            StartCoroutine(ShowResultScreenCoroutine(isWon_));
        }

        private IEnumerator ShowResultScreenCoroutine(bool isWon_)
        {
            // Labels are written before the first one-second wait; each branch writes them again
            // when it attaches callbacks.
            if(isWon_)
            {
                _ButtonLeft.GetComponentInChildren<Text>().text = "SUBMIT AND EXIT";
                _ButtonRight.GetComponentInChildren<Text>().text = "NEXT MISSION";
            }
            else
            {
                _ButtonLeft.GetComponentInChildren<Text>().text = "SUBMIT AND EXIT";
                _ButtonRight.GetComponentInChildren<Text>().text = "WATCH VIDEO TO RETRY";
            }
            if (isWon_)
            {
                yield return new WaitForSeconds(1);
                // Grows the panel from zero scale over 0.2 seconds; the following wait lets the
                // tween finish before the count-up starts.
                _ResultPanel.transform.DOScale(Vector3.one, 0.2f);
                yield return new WaitForSeconds(1);

                _ButtonLeft.GetComponentInChildren<Text>().text = "SUBMIT AND EXIT";
                _ButtonRight.GetComponentInChildren<Text>().text = "NEXT MISSION";

                _ButtonRight.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                _ButtonLeft.GetComponentInChildren<Button>().onClick.RemoveAllListeners();

                _ButtonLeft.GetComponentInChildren<Button>().onClick.AddListener(CbOnWinScreenSubMitAndExitClicked);
                _ButtonRight.GetComponentInChildren<Button>().onClick.AddListener(CbOnWinScreenNextMissionClicked);

                // Both buttons stay locked during the count-up; its end or a tap unlocks them.
                _ButtonLeft.GetComponentInChildren<Button>().interactable = false;
                _ButtonRight.GetComponentInChildren<Button>().interactable = false;
                // Lets the player tap to skip the count-up.
                EnableTapBtton(true);
                StartCoroutine(AnimateScoreCoroutine());
            }
            else
            {
                yield return new WaitForSeconds(1);
                // A loss opens the panel without a tween and without a count-up.
                _ResultPanel.transform.localScale = Vector3.one;

                _MissionHeadingText.text = "MISSION " + (GameManager.Instance.CurrentLevelNumber + 1).ToString("00");
                _NumberOfKillCountText.text = GameManager.Instance.CurrentBodyShotCounter.ToString("00");
                _HeadShotCountText.text = GameManager.Instance.CurrentHeadShotCounter.ToString("00");

                // Each row's score is the shot count times the per-shot points in LevelDataRef,
                // for example 7 body shots at 100 points give 700; the total is body plus head.
                int bodyShotScore = GameManager.Instance.CurrentBodyShotCounter * GameManager.Instance.LevelDataRef.BodyShotPoint;
                _NumberOfKillScoreText.text = bodyShotScore.ToString();
                int headShotScore = GameManager.Instance.CurrentHeadShotCounter * GameManager.Instance.LevelDataRef.HeadShotPoint;
                _HeadShotScoreText.text = headShotScore.ToString();
                _TotalScoreText.text = (headShotScore + bodyShotScore).ToString();

                // A loss shows zero for streak, multiplier and mission score, while the grand
                // total shows whatever TotalPoints already holds.
                _KillStreakCountText.text = "0";
                _KillStreakMultiplierCountText.text = "0";
                _MissionScoreText.text = "0";
                _GrandTotalText.text = GameManager.Instance.TotalPoints.ToString();

                _ButtonLeft.GetComponentInChildren<Text>().text = "SUBMIT AND EXIT";
                _ButtonRight.GetComponentInChildren<Text>().text = "WATCH VIDEO TO RETRY";

                _ButtonRight.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
                _ButtonLeft.GetComponentInChildren<Button>().onClick.RemoveAllListeners();

                _ButtonLeft.GetComponentInChildren<Button>().onClick.AddListener(CbOnLoseScreenSubMitAndExitClicked);
                _ButtonRight.GetComponentInChildren<Button>().onClick.AddListener(CbOnLoseScreenWatchVideoClicked);

                _ButtonLeft.GetComponentInChildren<Button>().interactable = true;
                // The retry button is enabled only on the first loss (LoseCount already counts
                // this one), so it allows one retry.
                if (GameManager.Instance.LoseCount <= 1)
                {
                    _ButtonRight.GetComponentInChildren<Button>().interactable = true;
                }
                else
                {
                    _ButtonRight.GetComponentInChildren<Button>().interactable = false;
                }
            }
        }

        /// <summary>
        /// Fills the win rows top to bottom, starting each AnimateScore count from 0 with a
        /// duration of 1 and waiting before the next row, about six seconds in all. At the end it
        /// hides the tap button and unlocks the buttons the same way the skip handler does.
        /// </summary>
        private IEnumerator AnimateScoreCoroutine()
        {

            _MissionHeadingText.text = "MISSION " + (GameManager.Instance.CurrentLevelNumber + 1).ToString("00");

            _NumberOfKillCountText.text = GameManager.Instance.CurrentBodyShotCounter.ToString("00");
            int bodyShotScore = GameManager.Instance.CurrentBodyShotCounter * GameManager.Instance.LevelDataRef.BodyShotPoint;
            _NumberOfKillScoreText.GetComponent<AnimateScore>().StartCount(0, bodyShotScore, AnimateScore.AnimateType.Incremental, 1);
            yield return new WaitForSeconds(1);

            _HeadShotCountText.text = GameManager.Instance.CurrentHeadShotCounter.ToString("00");
            int headShotScore = GameManager.Instance.CurrentHeadShotCounter * GameManager.Instance.LevelDataRef.HeadShotPoint;
            // With no head shots the row is written directly and its one-second wait is skipped.
            if (headShotScore > 0)
            {
                _HeadShotScoreText.GetComponent<AnimateScore>().StartCount(0, headShotScore, AnimateScore.AnimateType.Incremental, 1);
                yield return new WaitForSeconds(1);
            }
            else
            {
                _HeadShotScoreText.text = headShotScore.ToString();
            }
            _TotalScoreText.GetComponent<AnimateScore>().StartCount(0, headShotScore + bodyShotScore, AnimateScore.AnimateType.Incremental, 1);
            yield return new WaitForSeconds(1);

            _KillStreakCountText.text = GameManager.Instance.CurrentWinStreak.ToString();
            yield return new WaitForSeconds(0.5f);

            // The multiplier array is indexed by the streak minus one: a streak of 3 reads element
            // 2, so the streak must be at least 1 and no larger than the array length.
            _KillStreakMultiplierCountText.text = GameManager.Instance.LevelDataRef.WinStreakmultPlier[GameManager.Instance.CurrentWinStreak - 1].ToString();
            yield return new WaitForSeconds(0.5f);

            _MissionScoreText.GetComponent<AnimateScore>().StartCount(0, GameManager.Instance.CurrentPoints, AnimateScore.AnimateType.Incremental, 1);
            yield return new WaitForSeconds(1);

            _GrandTotalText.GetComponent<AnimateScore>().StartCount(0, GameManager.Instance.TotalPoints, AnimateScore.AnimateType.Incremental, 1);
            yield return new WaitForSeconds(1);
            EnableTapBtton(false);

            // The next-mission button stays locked on the final level; with 5 levels, level number
            // 4 is the last.
            bool isLastLevel = (GameManager.Instance.CurrentLevelNumber == GameManager.Instance.LevelDataRef.LevelDataContainerList.Length - 1) ? true : false;
            _ButtonLeft.GetComponentInChildren<Button>().interactable = true;
            if (!isLastLevel)
            {
                _ButtonRight.GetComponentInChildren<Button>().interactable = true;
            }
        }

        /// <summary>
        /// Both submit-and-exit handlers open the same confirm popup.
        /// </summary>
        private void CbOnWinScreenSubMitAndExitClicked()
        {
            _TargetPracticeUi.ShowConfirmPopup(true);
        }
        private void CbOnWinScreenNextMissionClicked()
        {
            // Hides this screen before handing control to the UI for the next mission.
            gameObject.SetActive(false);
            _TargetPracticeUi.OnWinScreenNext();
        }
        private void CbOnLoseScreenSubMitAndExitClicked()
        {
            _TargetPracticeUi.ShowConfirmPopup(true);
        }

        private void CbOnLoseScreenWatchVideoClicked()
        {
            _TargetPracticeUi.OnFailScreenWatchAd();
        }

        /// <summary>
        /// Also blanks the streak score, multiplier score and total count texts, which nothing in
        /// this class fills later, so they stay empty.
        /// </summary>
        private void ResetAllText()
        {
            _GrandTotalText.text = string.Empty;
            _HeadShotCountText.text = string.Empty;
            _HeadShotScoreText.text = string.Empty;
            _KillStreakCountText.text = string.Empty;
            _KillStreakMultiplierCountText.text = string.Empty;
            _KillStreakMultiplierScoreText.text = string.Empty;
            _KillStreakScoreText.text = string.Empty;
            _MissionHeadingText.text = string.Empty;
            _MissionScoreText.text = string.Empty;
            _NumberOfKillCountText.text = string.Empty;
            _NumberOfKillScoreText.text = string.Empty;
            _TotalCountText.text = string.Empty;
            _TotalScoreText.text = string.Empty;
        }


        /// <summary>
        /// Writes the same final values as the count-up without animation; the skip handler uses
        /// it.
        /// </summary>
        private void ResultScreenAtOnce()
        {
            _MissionHeadingText.text = "MISSION " + (GameManager.Instance.CurrentLevelNumber + 1).ToString("00");

            _NumberOfKillCountText.text = GameManager.Instance.CurrentBodyShotCounter.ToString("00");
            _HeadShotCountText.text = GameManager.Instance.CurrentHeadShotCounter.ToString("00");

            int bodyShotScore = GameManager.Instance.CurrentBodyShotCounter * GameManager.Instance.LevelDataRef.BodyShotPoint;
            _NumberOfKillScoreText.text = bodyShotScore.ToString();
            int headShotScore = GameManager.Instance.CurrentHeadShotCounter * GameManager.Instance.LevelDataRef.HeadShotPoint;
            _HeadShotScoreText.text = headShotScore.ToString();
            _TotalScoreText.text = (headShotScore + bodyShotScore).ToString();

            _KillStreakCountText.text = GameManager.Instance.CurrentWinStreak.ToString();
            _KillStreakMultiplierCountText.text = GameManager.Instance.LevelDataRef.WinStreakmultPlier[GameManager.Instance.CurrentWinStreak - 1].ToString();
            _MissionScoreText.text = GameManager.Instance.CurrentPoints.ToString();
            _GrandTotalText.text = GameManager.Instance.TotalPoints.ToString();
        }

        /// <summary>
        /// Order matters here. The counters are halted and the coroutines stopped before the final
        /// values are written, so nothing still counting can overwrite them.
        /// </summary>
        public void CbOnResultScreenTapButton()
        {
            EnableTapBtton(false);
            EnableAnimateScore(false);
            StopAllCoroutines();
            ResultScreenAtOnce();

            bool isLastLevel = (GameManager.Instance.CurrentLevelNumber == GameManager.Instance.LevelDataRef.LevelDataContainerList.Length - 1) ? true : false;
            _ButtonLeft.GetComponentInChildren<Button>().interactable = true;
            if (!isLastLevel)
            {
                _ButtonRight.GetComponentInChildren<Button>().interactable = true;
            }

        }

        private void EnableTapBtton(bool enable_)
        {
            _ResultScreenTapButton.gameObject.SetActive(enable_);
        }

        /// <summary>
        /// Disabling also calls StopCount on each counter, while enabling only re-enables them.
        /// GetComponentsInChildren without arguments skips inactive children, so counters on
        /// inactive objects are left untouched.
        /// </summary>
        private void EnableAnimateScore(bool enable_)
        {
            AnimateScore[] animateScoreArr = transform.GetComponentsInChildren<AnimateScore>();
            for (int i = 0; i < animateScoreArr.Length; i++)
            {
                animateScoreArr[i].enabled = enable_;

                if (!enable_)
                {
                    animateScoreArr[i].StopCount();
                }
            }
        }
        #endregion
    }
}
