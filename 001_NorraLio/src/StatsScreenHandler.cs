/*
 * Drives a Unity stats panel that shows a character's six weapon stats as fill bars and text, and,
 * when the Upgrade screen was reached from mission selection, marks which stats a mission
 * recommends and whether the character meets them. Start caches the UI slots in LoadAllData, then
 * fills the recommendation panel, the stat bars and the name heading from the CharDBManager and
 * ChapterDBManager singletons. LoadUpgradeRequiredButtonImage is called from outside once the
 * upgrade buttons exist, and it fills upgradeButtonRequiredConditionList with one condition per
 * button. GetStatCondition compares the current role's stat with the mission value and grades it
 * NORMAL, SOFT or HARD; both panels use it.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using NorraLio.GameStateMachine;

public class StatsScreenHandler : MonoBehaviour
{
	/// <summary>
	/// Heading text that shows the character name, found by path in Start rather than assigned in
	/// the Inspector.
	/// </summary>
	private Text mStatsRoleNameText;

	/// <summary>
	/// Each child is one stat slot, and a child's sibling index is cast straight to
	/// CharDBManager.Stats, so the child order must match the enum order.
	/// </summary>
	[SerializeField]
	private GameObject _StatsSlotParent;

	/// <summary>
	/// Holds "Required_Panel_Layout_Group", whose children are indexed by stat value in
	/// HandleRequiredSlot, so their order must also match the Stats enum.
	/// </summary>
	[SerializeField]
	private GameObject _RequiredSlotParent;

	/// <summary>
	/// Hidden together with _RequiredSlotParent whenever the screen is not opened from mission
	/// selection.
	/// </summary>
	[SerializeField]
	private GameObject _RequiredStripParent;

	/// <summary>
	/// Shown when a stat meets the mission's recommended value (NORMAL).
	/// </summary>
	[SerializeField] 
	private Sprite _TickArrowSprite;

	/// <summary>
	/// Shown when a stat is below the recommendation and the mission is not blocked (SOFT).
	/// </summary>
	[SerializeField]
	private Sprite _YellowWarningSprite;

	/// <summary>
	/// Shown when a stat is below the recommendation and the mission is blocked (HARD).
	/// </summary>
	[SerializeField]
	private Sprite _RedWarningSprite;

	/// <summary>
	/// Source of the upgrade buttons whose "Required_Image" children are collected in
	/// LoadUpgradeRequiredButtonImage.
	/// </summary>
	[SerializeField]
	private UIUpgrade _UIUpgradeRef;

	/// <summary>
	/// One entry per stat slot, built in LoadAllData, each tagged with the Stats value taken from
	/// its sibling index.
	/// </summary>
	private List<StatsDataContainer> mStatsDataContainerList = new List<StatsDataContainer>();
	/// <summary>
	/// One entry per recommendation slot, addressed by stat value rather than by recommendation
	/// order.
	/// </summary>
	private List<RequiredDataContainer> mRequiredDataContainer = new List<RequiredDataContainer>();
	/// <summary>
	/// Parallel to _UIUpgradeRef.ButtonObjectList: entry i is the marker image on button i.
	/// </summary>
	private List<Image> mUpgradeButtonRequiredImageList = new List<Image>();
	/// <summary>
	/// Unit suffix for the required text, indexed by (int)Stats, so entry 2 ("x") belongs to
	/// GUN_ZOOM and entry 1 ("ft") to GUN_RANGE in the same order as the enum.
	/// </summary>
	private List<string> mFormattedStringList = new List<string>(){" ", "ft", "x", "%", " ", " "};

	/// <summary>
	/// Gets one condition per upgrade button, in button order. Entries are appended, never cleared,
	/// so it holds the results of every call to LoadUpgradeRequiredButtonImage.
	/// </summary>
	[HideInInspector]
	public List<MissionSelectionRequired.MissionCondition> upgradeButtonRequiredConditionList = new List<MissionSelectionRequired.MissionCondition>();

	// Use this for initialization
	void Start () 
	{
		// Must run first, because UpdateStatsPanel and HandleRequiredSlot read the containers
		// built here.
		LoadAllData();

		// IsFromMissionSelection already checks for the Upgrade state, so the first test repeats a
		// condition it contains.
		if(StateController.Instance.CurrentState == UIScreenState.Upgrade && IsFromMissionSelection())
		{
			HandleRequiredSlot();
		}
		else
		{
			_RequiredSlotParent.SetActive(false);
			_RequiredStripParent.SetActive(false);
		}

		int role = 0;
		int subRole = 0;

		// On the role screen the panel previews the selected character. Every other state shows
		// the current character.
		if(StateController.Instance.CurrentState != UIScreenState.RoleScreen)
		{
			role = CharDBManager.Instance.currentRole;
			subRole = CharDBManager.Instance.currentSubRole;
		}
		else
		{
			role = CharDBManager.Instance.SelectedCharRole;
			subRole = CharDBManager.Instance.SelectedCharSubRole;
		}

		// Outside SecondHome the panel is always filled. In SecondHome it is filled only when
		// isFirstChar() is true, and otherwise it keeps its scene values.
		if(StateController.Instance.CurrentState != UIScreenState.SecondHome)
		{
			UpdateStatsPanel(role, subRole);
		}

		if(StateController.Instance.CurrentState == UIScreenState.SecondHome && CharDBManager.Instance.isFirstChar())
		{
			UpdateStatsPanel(role, subRole);
		}

		// Walks Org_Stat_Parent/Heading/Text under this object. If any name in that chain is
		// missing, Find returns null and the next call throws.
		mStatsRoleNameText = transform.Find("Org_Stat_Parent").transform.Find("Heading").transform.Find("Text").GetComponent<Text>();

		if(StateController.Instance.CurrentState != UIScreenState.RoleScreen)
		{
			mStatsRoleNameText.text = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
		}
		else
		{
			mStatsRoleNameText.text = CharDBManager.Instance.getCharacterName(CharDBManager.Instance.SelectedCharRole, CharDBManager.Instance.SelectedCharSubRole);
		}
	}

	/// <summary>
	/// Builds the container lists from the scene hierarchy, so adding or reordering child objects
	/// changes which stat each slot represents.
	/// </summary>
	private void LoadAllData()
	{
		for(int i = 0; i < _StatsSlotParent.transform.childCount; i++)
		{
			GameObject slotParent = _StatsSlotParent.transform.GetChild(i).gameObject;

			// The cast (Stats)i ties the slot's position to a stat. For example, the third child
			// (i = 2) becomes GUN_ZOOM. That is the order UpdateStatsPanel's switch expects.
			mStatsDataContainerList.Add(new StatsDataContainer((CharDBManager.Stats)i, slotParent.transform.Find("FillBar_Parent").transform.Find("Image_FillBar_Main").GetComponent<Image>(), 
																						slotParent.transform.Find("FillBar_Parent").transform.Find("Image_FillBar_Upgrade").GetComponent<Image>(), 
																						slotParent.transform.Find("Stats_Text").GetComponent<Text>()));
		}

		GameObject layoutParent = _RequiredSlotParent.transform.Find("Required_Panel_Layout_Group").gameObject;

		for(int i = 0; i < layoutParent.transform.childCount; i++)
		{
			GameObject childSlotParent = layoutParent.transform.GetChild(i).gameObject;

			// Each required slot needs an "Image_Icon" and a "Required_Text" child. The list
			// position is later used as a stat index.
			mRequiredDataContainer.Add(new RequiredDataContainer(childSlotParent.transform.Find("Image_Icon").GetComponent<Image>(), 
																												childSlotParent.transform.Find("Required_Text").GetComponent<Text>()));
		}
	}

	/// <summary>
	/// True only in the Upgrade state when ChapterDBManager records that the player arrived from
	/// mission selection.
	/// </summary>
	public bool IsFromMissionSelection()
	{
		return(StateController.Instance.CurrentState == UIScreenState.Upgrade && ChapterDBManager.Instance.IsFromMissionSelction == true);
	}

	/// <summary>
	/// Shows the current mission's recommended stats. Each recommendation i names a stat index,
	/// that stat's slot is turned on and coloured by grade, and its text gets the required value
	/// plus the unit suffix.
	/// </summary>
	public void HandleRequiredSlot()
	{
		int selectedChapter_ = ChapterDBManager.Instance.currentChapter;
		int selectedMissionIndex_ = ChapterDBManager.Instance.currentMissionIndex;
		int selectedMission_ = ChapterDBManager.Instance.currentMission;

		int RecommendationCount = ChapterDBManager.Instance.noOfRecommendationsPerMission(selectedChapter_, selectedMissionIndex_, selectedMission_);

		// Hides every slot first, so only stats that the current mission recommends stay visible.
		for(int i = 0; i < mRequiredDataContainer.Count; i++)
		{
			mRequiredDataContainer[i].StatImage.enabled = false;
			mRequiredDataContainer[i].StatsRequiredText.enabled = false;
		}

		for(int i = 0; i < RecommendationCount; i++)
		{
			// The returned value is both a Stats value and an index into mRequiredDataContainer,
			// so it must be smaller than the number of layout children.
			int recommendStatsIndex_ = ChapterDBManager.Instance.getRecommendationElement(selectedChapter_, selectedMissionIndex_, selectedMission_, i);

			mRequiredDataContainer[recommendStatsIndex_].StatImage.enabled = true;
			mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.enabled = true;

			// Passes i, the position in the recommendation list, because GetStatCondition reads
			// the recommended value by that position and not by stat.
			MissionSelectionRequired.MissionCondition condition = GetStatCondition(i, (CharDBManager.Stats)recommendStatsIndex_);

			if(condition == MissionSelectionRequired.MissionCondition.NORMAL)
			{
				mRequiredDataContainer[recommendStatsIndex_].StatImage.sprite = _TickArrowSprite;
				mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.color = Color.green;
			}
			else if(condition == MissionSelectionRequired.MissionCondition.SOFT)
			{
				mRequiredDataContainer[recommendStatsIndex_].StatImage.sprite = _YellowWarningSprite;
				mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.color = Color.yellow;
			}
			else if(condition == MissionSelectionRequired.MissionCondition.HARD)
			{
				mRequiredDataContainer[recommendStatsIndex_].StatImage.sprite = _RedWarningSprite;
				mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.color = Color.red;
			}

			// Fetches the same element as recommendStatsIndex_ again, so this equals the stat cast
			// from it.
			CharDBManager.Stats statsTypeOfRequired_ = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(selectedChapter_, selectedMissionIndex_, 
																																selectedMission_, i);

			// Zoom is stored as a fraction and shown multiplied by 100 with an "x" suffix. For
			// example, 0.25 displays as "25x", matching UpdateZoomSlot's text.
			if(statsTypeOfRequired_ == CharDBManager.Stats.GUN_ZOOM)
			{
				mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.text = ((ChapterDBManager.Instance.getRecommendationElementValue(selectedChapter_, 
															selectedMissionIndex_, selectedMission_, i) * 100f) + mFormattedStringList[(int)statsTypeOfRequired_]);
			}
			else
			{
				mRequiredDataContainer[recommendStatsIndex_].StatsRequiredText.text = ChapterDBManager.Instance.getRecommendationElementValue 
						(selectedChapter_, selectedMissionIndex_, selectedMission_, i) + mFormattedStringList[(int)statsTypeOfRequired_];
			}
		}
	}

	/// <summary>
	/// For each upgrade button, finds the stat that its item upgrade affects. If the current
	/// mission recommends that stat, it shows the graded marker and records the grade. Otherwise it
	/// hides the marker and records NORMAL, so the condition list has one entry per button.
	/// </summary>
	public void HandleButtonRequired()
	{
		int currentLevelUpgrade = -1;

		for(int i = 0; i < mUpgradeButtonRequiredImageList.Count; i++)
		{
			// When the item is at its max level, the level used for the stat lookup is one below
			// the reported level. Otherwise the reported level is used unchanged.
			if(CharUpgradeManager.Instance.isItemMaxUpgradeLevelReached(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i))
			{
				currentLevelUpgrade = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
				currentLevelUpgrade--;
			}
			else
			{
				currentLevelUpgrade = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
			}

			CharDBManager.Stats statsType_ = (CharDBManager.Stats)CharUpgradeManager.Instance.getItemUpgradeWhichStat(CharDBManager.Instance.currentRole, 
																										   CharDBManager.Instance.currentSubRole, i, currentLevelUpgrade);

			if(IsInRecommendStat(statsType_))
			{
				mUpgradeButtonRequiredImageList[i].enabled = true;
				// GetRecommendationIndex cannot return -1 here, because IsInRecommendStat has just
				// confirmed that the stat is in the recommendation list.
				MissionSelectionRequired.MissionCondition condition = GetStatCondition(GetRecommendationIndex(statsType_), statsType_);
				if(condition == MissionSelectionRequired.MissionCondition.NORMAL)
				{
					mUpgradeButtonRequiredImageList[i].sprite = _TickArrowSprite;
				}
				else if(condition == MissionSelectionRequired.MissionCondition.SOFT)
				{
					mUpgradeButtonRequiredImageList[i].sprite = _YellowWarningSprite;
				}
				else if(condition == MissionSelectionRequired.MissionCondition.HARD)
				{
					mUpgradeButtonRequiredImageList[i].sprite = _RedWarningSprite;
				}
				
				upgradeButtonRequiredConditionList.Add(condition);
			}
			else
			{
				upgradeButtonRequiredConditionList.Add(MissionSelectionRequired.MissionCondition.NORMAL);
				mUpgradeButtonRequiredImageList[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Linear scan of the current mission's recommendations. With zero recommendations it returns
	/// false.
	/// </summary>
	private bool IsInRecommendStat(CharDBManager.Stats statsType_)
	{
		int selectedChapter_ = ChapterDBManager.Instance.currentChapter;
		int selectedMissionIndex_ = ChapterDBManager.Instance.currentMissionIndex;
		int selectedMission_ = ChapterDBManager.Instance.currentMission;

		int RecommendationCount = ChapterDBManager.Instance.noOfRecommendationsPerMission(selectedChapter_, selectedMissionIndex_, selectedMission_);

		for(int i = 0; i < RecommendationCount; i++)
		{
			CharDBManager.Stats recommendStatsType_ = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(selectedChapter_, selectedMissionIndex_, 
																																	selectedMission_, i);

			if(statsType_ == recommendStatsType_)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the position of the first recommendation for this stat, or -1 if there is none. If a
	/// stat appears twice, only the first position is ever used.
	/// </summary>
	private int GetRecommendationIndex(CharDBManager.Stats statsType_)
	{
		int selectedChapter_ = ChapterDBManager.Instance.currentChapter;
		int selectedMissionIndex_ = ChapterDBManager.Instance.currentMissionIndex;
		int selectedMission_ = ChapterDBManager.Instance.currentMission;

		int RecommendationCount = ChapterDBManager.Instance.noOfRecommendationsPerMission(selectedChapter_, selectedMissionIndex_, selectedMission_);

		for(int i = 0; i < RecommendationCount; i++)
		{
			CharDBManager.Stats recommendStatsType_ = (CharDBManager.Stats)ChapterDBManager.Instance.getRecommendationElement(selectedChapter_, selectedMissionIndex_, 
				selectedMission_, i);

			if(statsType_ == recommendStatsType_)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Grades the current role's stat against the recommendation at position recommndno_. The
	/// character's value is read for currentRole/currentSubRole even when the panel shows a
	/// selected character on the role screen.
	/// </summary>
	private MissionSelectionRequired.MissionCondition GetStatCondition(int recommndno_, CharDBManager.Stats statsType_)
	{
		// Both start at -1, so a stat with no case in the switch compares -1 >= -1 and grades as
		// NORMAL.
		float charStats_ = -1f;
		float recommndedStats_ = -1f;

		switch(statsType_)
		{
		case CharDBManager.Stats.GUN_POWER:
			charStats_ = CharDBManager.Instance.getGunPower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);

			break;
		case CharDBManager.Stats.GUN_RANGE:
			charStats_ = CharDBManager.Instance.getGunRange(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);		
			break;
		case CharDBManager.Stats.GUN_ZOOM:
			charStats_ = CharDBManager.Instance.getGunZoom(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);		
			break;
		case CharDBManager.Stats.GUN_STABILITY:
			charStats_ = CharDBManager.Instance.getGunStability(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);
			break;
		case CharDBManager.Stats.GUN_CLIPSIZE:
			charStats_ = CharDBManager.Instance.getGunClipSize(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);
			break;
		case CharDBManager.Stats.GUN_MELEE_POWER:
			charStats_ = CharDBManager.Instance.getGunMeleePower(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole);
			recommndedStats_ = ChapterDBManager.Instance.getRecommendationElementValue(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_);
			break;
		}

		// Meeting or exceeding the recommendation is NORMAL. For example, power 50 against 45 is
		// NORMAL, while 40 against 45 falls through to the blocked check.
		if(charStats_ >= recommndedStats_)
		{
			return MissionSelectionRequired.MissionCondition.NORMAL;
		}

		// The blocked flag is looked up per recommendation position. A shortfall on a non-blocking
		// recommendation is SOFT, and on a blocking one it is HARD.
		if(ChapterDBManager.Instance.isMissionBlocked(ChapterDBManager.Instance.currentChapter, ChapterDBManager.Instance.currentMissionIndex, 
				ChapterDBManager.Instance.currentMission, recommndno_) == false)
		{
			return MissionSelectionRequired.MissionCondition.SOFT;
		}
		else
		{
			return MissionSelectionRequired.MissionCondition.HARD;
		}
	}

	/// <summary>
	/// Must be called after _UIUpgradeRef's buttons exist. Each call appends to both lists, so
	/// repeated calls make them longer rather than rebuilding them.
	/// </summary>
	public void LoadUpgradeRequiredButtonImage()
	{
		// Each button must have a "Required_Image" child, or GetComponent is called on a null
		// transform.
		for(int i = 0; i < _UIUpgradeRef.ButtonObjectList.Count; i++)
		{
			mUpgradeButtonRequiredImageList.Add(_UIUpgradeRef.ButtonObjectList[i].transform.Find("Required_Image").GetComponent<Image>());
		}

		if(IsFromMissionSelection())
		{
			HandleButtonRequired();
		}
		else
		{
			// Outside mission selection every marker is hidden and every button is recorded as
			// NORMAL, which keeps the condition list the same length as the button list.
			for(int i = 0; i < mUpgradeButtonRequiredImageList.Count; i++)
			{
				upgradeButtonRequiredConditionList.Add(MissionSelectionRequired.MissionCondition.NORMAL);
				mUpgradeButtonRequiredImageList[i].enabled = false;
			}
		}
	}

	/// <summary>
	/// Loads the role's saved upgrade values before reading any stat, so the getters below reflect
	/// saved upgrades. Then it redraws each slot whose index maps to a stat.
	/// </summary>
	public void UpdateStatsPanel(int currentRole_, int currentSubRole_)
	{
		CharUpgradeManager.Instance.setCharUpgradeValuesFromSaveDB(currentRole_, currentSubRole_);

		// The loop runs once per stats slot child. Indices beyond the six handled stats match no
		// case and are skipped.
		for(int i = 0; i < mStatsDataContainerList.Count; i++)
		{
			switch((CharDBManager.Stats)i)
			{
			case CharDBManager.Stats.GUN_POWER:
				UpdatePowerSlot(currentRole_, currentSubRole_);
				break;
			case CharDBManager.Stats.GUN_RANGE:
				UpdateRangeSlot(currentRole_, currentSubRole_);
				break;
			case CharDBManager.Stats.GUN_ZOOM:
				UpdateZoomSlot(currentRole_, currentSubRole_);
				break;
			case CharDBManager.Stats.GUN_STABILITY:
				UpdateStabilitySlot(currentRole_, currentSubRole_);
				break;
			case CharDBManager.Stats.GUN_CLIPSIZE:
				UpdateclipSizeSlot(currentRole_, currentSubRole_);
				break;
			case CharDBManager.Stats.GUN_MELEE_POWER:
				UpdateMeleeSlot(currentRole_, currentSubRole_);
				break;
			}
		}
	}

	/// <summary>
	/// Sets the main bar to current/max. When showUpgradeBar_ is set, it also sets the upgrade bar
	/// to (current + upgradeBarAmt)/max. For example, 40 power with +10 and max 100 gives 0.4 and
	/// 0.5. Otherwise the upgrade bar is cleared.
	/// </summary>
	public void UpdatePowerSlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_POWER);

		float currentValue_ = CharDBManager.Instance.getGunPower(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunPowerMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		// Unity rich-text colour tags wrap both numbers, giving text such as "40/100".
		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ + "</color>" + "<color=#CAC4AAFF>/" + maxValue_ + "</color>";
	}

	/// <summary>
	/// Same bar logic as the power slot, but the text has an "ft" suffix on both numbers, matching
	/// the "ft" entry in mFormattedStringList.
	/// </summary>
	public void UpdateRangeSlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_RANGE);

		float currentValue_ = CharDBManager.Instance.getGunRange(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunRangeMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ + "ft</color>" + "<color=#CAC4AAFF>/" + maxValue_ + "ft</color>";
	}

	/// <summary>
	/// Bars use the raw fractional values. Only the text is scaled by 100, so 0.25 of 0.5 shows as
	/// "25x/50x" with a half-filled bar.
	/// </summary>
	public void UpdateZoomSlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_ZOOM);

		float currentValue_ = CharDBManager.Instance.getGunZoom(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunZoomMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ * 100.0f + "x</color>" + "<color=#CAC4AAFF>/" + maxValue_ * 100.0f + "x</color>";
	}

	/// <summary>
	/// Same bar logic, with the values shown as percentages using a "%" suffix.
	/// </summary>
	public void UpdateStabilitySlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_STABILITY);

		float currentValue_ = CharDBManager.Instance.getGunStability(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunStabilityMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ + "%</color>"+ "<color=#CAC4AAFF>/" + maxValue_ + "%</color>";
	}

	/// <summary>
	/// Same bar logic. The clip size is printed as a bare number with no unit.
	/// </summary>
	public void UpdateclipSizeSlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_CLIPSIZE);

		float currentValue_ = CharDBManager.Instance.getGunClipSize(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunClipSizeMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ + "</color>"+ "<color=#CAC4AAFF>/" + maxValue_ + "</color>";
	}

	/// <summary>
	/// Same bar logic. Melee power is printed as a bare number with no unit.
	/// </summary>
	public void UpdateMeleeSlot(int currentRole_, int currentSubRole_, float upgradeBarAmt = 0f, bool showUpgradeBar_ = false)
	{
		StatsDataContainer statsData = GetStatsDataContainer(CharDBManager.Stats.GUN_MELEE_POWER);

		float currentValue_ = CharDBManager.Instance.getGunMeleePower(currentRole_, currentSubRole_);
		float maxValue_ = CharDBManager.Instance.getGunMeleePowerMax(currentRole_, currentSubRole_);

		statsData.FillBarMain.fillAmount = GetPerCentageValue(currentValue_, maxValue_);

		if(showUpgradeBar_)
		{
			float currentMaxValue_ = currentValue_ + upgradeBarAmt;

			statsData.FillBarUpgrade.fillAmount = GetPerCentageValue(currentMaxValue_, maxValue_);
		}
		else
		{
			statsData.FillBarUpgrade.fillAmount = 0f;
		}

		statsData.StatsMainText.text = "<color=#CAC4AAFF>" + currentValue_ + "</color>"+ "<color=#CAC4AAFF>/" + maxValue_ + "</color>";
	}

	/// <summary>
	/// Returns the first container with this stat, or null if no slot was created for it, in which
	/// case the caller's property access throws.
	/// </summary>
	private StatsDataContainer GetStatsDataContainer(CharDBManager.Stats statsType_)
	{
		return mStatsDataContainerList.Find(obj => obj.StatsType == statsType_);
	}

	public void HandleUpgrade(CharDBManager.Stats statstype, int incrementValue_)
	{

	}

	/// <summary>
	/// Plain float division, so the result is the fill fraction when minVal_ is between 0 and
	/// maxVal_. Image.fillAmount clamps it to the 0..1 range, and a maxVal_ of zero gives infinity
	/// or NaN.
	/// </summary>
	private float GetPerCentageValue(float minVal_, float maxVal_)
	{
		float perCentageVal_ = (float)minVal_/(float)maxVal_;

		return perCentageVal_;
	}

	/// <summary>
	/// Groups the UI pieces of one stat slot: the main bar, the upgrade preview bar behind it, and
	/// the value text.
	/// </summary>
	[Serializable]
	public class StatsDataContainer
	{
		private CharDBManager.Stats mStatsType;
		private Image mFillBarMain;
		private Image mFillBarUpgrade;
		private Text mStatsMainText;

		public StatsDataContainer(CharDBManager.Stats statsType_, Image fillBarMain_, Image fillBarUpgrade_, Text statsMainText_)
		{
			mStatsType = statsType_;
			mFillBarMain = fillBarMain_;
			mFillBarUpgrade = fillBarUpgrade_;
			mStatsMainText = statsMainText_;
		}

		/// <summary>
		/// The stat this slot represents, used by GetStatsDataContainer for lookup.
		/// </summary>
		public CharDBManager.Stats StatsType
		{
			get{ return mStatsType; }
			set{ mStatsType = value; }
		}

		public Image FillBarMain
		{
			get{ return mFillBarMain; }
			set{ mFillBarMain = value; }
		}

		public Image FillBarUpgrade
		{
			get{ return mFillBarUpgrade; }
			set{ mFillBarUpgrade = value; }
		}

		public Text StatsMainText
		{
			get{ return mStatsMainText; }
			set{ mStatsMainText = value; }
		}
	}

	/// <summary>
	/// Groups the icon and text of one recommendation slot. HandleRequiredSlot sets the icon to the
	/// graded sprite and the text to the required value.
	/// </summary>
	[Serializable]
	public class RequiredDataContainer
	{
		[SerializeField]
		private Image mStatImage;

		[SerializeField]
		private Text mStatsRequiredText;

		public RequiredDataContainer(Image warningIcon_, Text requiredText_)
		{
			mStatImage = warningIcon_;
			mStatsRequiredText = requiredText_;
		}

		public Image StatImage
		{
			get{ return mStatImage; }
			set{ mStatImage = value; }
		}

		public Text StatsRequiredText
		{
			get{ return mStatsRequiredText; }
			set{ mStatsRequiredText = value; }
		}
	}
}
