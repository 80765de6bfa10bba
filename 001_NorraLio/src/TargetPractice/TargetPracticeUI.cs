// SKELETON: signatures only; issue 6 writes the behaviour.
using UnityEngine;

namespace TargetPractice
{
	public class TargetPracticeUI : MonoBehaviour
	{
		public HeroScript HeroRef;
		public GameObject CrosshairObject;
		public Color CrossHairNormalColor;
		public Color CrossHairAimColor;
		public void UpdateTimerText(float time) { }
		public void UpdateHeadShotText(int count) { }
		public void UpdateBodyShotText(int count) { }
		public void EnableShootButton() { }
		public void DisableShootButton() { }
		public void InitHud(LevelDataContainer levelData) { }
		public void ShowResultScreen(bool isWon) { }
		public void OnSuccessFullAdWatched() { }
		public void ShowConfirmPopup(bool show) { }
		public void OnWinScreenNext() { }
		public void OnFailScreenWatchAd() { }
	}
}
