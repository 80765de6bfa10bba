using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serialized chapter data. Every Loc_ list is indexed by ChapterDBManager.langId, and CostInEnergy
/// and CompletionRewards must hold integer text because they are read with int.Parse.
/// </summary>
public class ChapterDBStructure {

	[System.Serializable]
	public class MissionStructure
	{
		public string name;
		public ChapterDBManager.MissionType missionName;
		public string actualMissionTypeName;
		public List<Missions> missions;
	}
	
	[System.Serializable]
	public class Missions
	{
		public string name;
		public string Title;
		public List<string> Loc_title;
		public string Objective;
		public List<string> Loc_objective;
		public string description;
		public List<string> Loc_description;
		public string CostInEnergy; // don't localize since no specific language is marked to follow
		public string CompletionRewards;  // don't localize since no specific language is marked to follow
		public int CompletionRewardsInXP;  // don't localize since no specific language is marked to follow
		public string criteria;
		public string missionSceneAssetBundleName;
		public List<Recommendations> recommendations;
		public CharDBManager.Roles charCondition;
		public string missionWinText;
		public List<string>	Loc_missionWinText;
		public string missionLostText;
		public List<string>	Loc_missionLostText;
		public string missionTargetText;
		public List<string>	Loc_missionTargetText;
		public List<string> lostTips;
		/// <summary>
		/// Indexed by langId; each entry holds that language's list of tips.
		/// </summary>
		public List<LostTipsStructure> Loc_lostTips;
	}
	
	[System.Serializable]
	public class LostTipsStructure
	{
		public List<string> lostText;
	}
		

	[System.Serializable]
	public class Recommendations
	{
		public CharDBManager.Stats conditionElement; // lookup
		public float conditionValue;
		public bool blockMission;
	}
}
