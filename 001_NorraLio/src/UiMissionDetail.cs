/*
 * Shows the title, objective and description of the current mission and starts the mission when
 * Play is pressed. On Start it finds the scene's HeroScript, fills the texts and plays the enter
 * animation, which also puts the hero in its Start state; the FTUE click overlay shows only during
 * FTUE. Play logs analytics, including an FTUE step chosen from mission progress. Then, if a hero
 * was found, it resumes time, raises OnPlayButtonClickedEvent, exits to the HUD state, puts the
 * hero in its End state and starts the chapter's ambient music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NorraLio.GameStateMachine;
using UnityEngine.UI;

public class UiMissionDetail : UIScreen {

	private Animator mAnimator;

	[SerializeField]private Text _MissionTitleText;
	[SerializeField]private Text _MissionDescTitleText;
	[SerializeField]private Text _MissionDescText;

	[SerializeField]private GameObject _FTUEClickParent;

	private HeroScript mHeroRef;

	/// <summary>
	/// Static, so every instance shares its subscribers; it is raised, with a null check, only when
	/// Play is pressed and a hero exists.
	/// </summary>
	public static OnPlayButtonClickedDelegate OnPlayButtonClickedEvent;

	// Use this for initialization
	void Start () {
		mHeroRef = FindObjectOfType<HeroScript> ();
		StartCoroutine (UpdateText ());

		mAnimator = GetComponent<Animator> ();
		SetEnterAnimation ();

		_FTUEClickParent.SetActive (ChapterDBManager.Instance.ISFTUE ());
	}

	public void OnPlayButtonClicked()
	{
		CommonAnalyticAdapter.Instance.LogEventWithParams("IG SC In Game", null);
		if(ChapterDBManager.Instance.ISFTUE())
		{
			// Both loops keep the last matching mission-type index in chapter 0 and default to 0
			// when none matches.
			int normalMissionIndex = 0;
			int CopMissionIndex = 0;
			for(int i=0;i<ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0);++i)
			{
				if(ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.AGENT)
				{
					normalMissionIndex = i;
				}
			}
			for(int i=0;i<ChapterDBManager.Instance.getNoOfMissionTypesinChapter(0);++i)
			{
				if(ChapterDBManager.Instance.getMissionNameInAMissionCategory(0, i) == ChapterDBManager.MissionType.COP)
				{
					CopMissionIndex = i;
				}
			}
			// The FTUE step follows the highest agent mission played. At 0 it logs step 1. At 1 it
			// logs step 2, or step 4 once upgrade 0 is above level 0. At 2 it logs step 5. Above 2
			// it logs step 7, but only while no cop mission has been played.
			if(ChapterDBManager.Instance.getMaxMissionPlayed(0, normalMissionIndex) == 0)
			{
				CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <1>", new Dictionary<string, object>() {{"Step",1}});
			}
			if(ChapterDBManager.Instance.getMaxMissionPlayed(0, normalMissionIndex) == 1)
			{
				var currentLevel = CharUpgradeManager.Instance.getItemUpgradeLevel (CharDBManager.Instance.currentRole,CharDBManager.Instance.currentSubRole,0);
				if(currentLevel==0)
				{
				CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <2>", new Dictionary<string, object>() {{"Step",1}});
				}
				else
				{
					CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <4>", new Dictionary<string, object>() {{"Step",1}});
				}
			}
			if(ChapterDBManager.Instance.getMaxMissionPlayed(0, normalMissionIndex) == 2)
			{
				CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <5>", new Dictionary<string, object>() {{"Step",1}});
			}
			if(ChapterDBManager.Instance.getMaxMissionPlayed(0, normalMissionIndex) > 2 && ChapterDBManager.Instance.getMaxMissionPlayed(0, CopMissionIndex) == 0)
			{
				CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <7>", new Dictionary<string, object>() {{"Step",1}});
			}
		}
		Debug.Log ("GUN_POWER"+CharDBManager.Instance.GetStatValue (CharDBManager.Stats.GUN_POWER));

		// Without a HeroScript in the scene only the analytics are sent and the screen stays.
		// Time.timeScale is set back to 1 before the HUD exit, so gameplay runs at normal speed
		// even if time was scaled before.
		if (mHeroRef != null) {
			Time.timeScale = 1f;
			if(OnPlayButtonClickedEvent != null)
			{
				OnPlayButtonClickedEvent();
			}
			SetExitAnimation (UIScreenState.HUD);
			mHeroRef.StartMissionInitialState (MissionDetailState.End);
			HandleAmbientSound ();
		}
	}

	void HandleAmbientSound()
	{
		// Only chapters 0 and 1 have an ambient track here; other chapters start none.
		if (ChapterDBManager.Instance.currentChapter == 0) {
			SoundManager.Instance.PlayMusicSound (SoundManager.MUSIC.MUMBAI_AMBIENT, true, 0.8f,SoundManager.AudioMixerGroupType.Music_Ambience);
		} else if (ChapterDBManager.Instance.currentChapter == 1) {
			SoundManager.Instance.PlayMusicSound (SoundManager.MUSIC.DESERT_AMBIENT, true, 1f, SoundManager.AudioMixerGroupType.Music_Ambience);
		}
	}

	override public void SetEnterAnimation()
	{
		mAnimator.SetTrigger (initState.ToString());
		if (mHeroRef != null) {
			mHeroRef.StartMissionInitialState (MissionDetailState.Start);
		}
	}

	override public void SetExitAnimation(StateInfo state_)
	{
		StateController.Instance.CachedState = state_;
		mAnimator.SetTrigger(AnimationStates.Exit.ToString());
	}

	/// <summary>
	/// Fills all three texts on the coroutine's first step, then yields once and ends.
	/// </summary>
	IEnumerator UpdateText()
	{
		_MissionTitleText.text = ChapterDBManager.Instance.getMissionTitleInChapter (ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
		_MissionDescTitleText.text = ChapterDBManager.Instance.getMissionObjectiveInChapter (ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
		_MissionDescText.text = ChapterDBManager.Instance.getMissionDescInChapter (ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, ChapterDBManager.Instance.currentMission);
		yield return null;
	}

	protected override StateInfo BackState()
	{
		return null;
	}

	/// <summary>
	/// Hero states passed to StartMissionInitialState: Start on entering this screen, End when Play
	/// starts the mission.
	/// </summary>
	public enum MissionDetailState
	{
		Start,
		End
	}

	public delegate void OnPlayButtonClickedDelegate();
}
