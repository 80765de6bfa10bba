/*
 * Reads and changes the upgrade data of the hero that GameHeroManager has selected, through the
 * CharAssetInfo component on that object. Each upgrade has an itemLevel and a list of
 * upgradeLevels that hold names, costs, stat increments and arrival times. The role and character
 * arguments do not pick the data; only the selected hero does, and the arguments are passed on
 * just to SaveDBManager and CharDBManager. A hero must be selected before any method here is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Structure:
/// CharacterRefStructure>>CharacterAssetAssets>Character{assetType,objName,assetBundle,name,description,downloadOrder,activeState,inAppPurchase,unLockState,
/// costType,dependencyonItem,lineofSightCenter,lineofSight,peripheralSenseCenter,
/// peripheralSense,collisionBoxSize}
/// </summary>
public class CharUpgradeManager : MonoBehaviour {
    
	/// <summary>
	/// Serializable nesting that wraps a list of characterAssets entries.
	/// </summary>
	[System.Serializable]
	public class CharacterRefStructure
	{
		[System.Serializable]
		public class assets{
			public List<characterAssets> charAssetList;
		};
	};
    
	/// <summary>
	/// Serializable holder for one character GameObject.
	/// </summary>
	[System.Serializable]
	public class characterAssets{

		public GameObject characterAsset;

	};

	private static CharUpgradeManager sInstance;



	/// <summary>
	/// On first use, finds an instance with FindObjectOfType and caches it; returns null while none
	/// exists.
	/// </summary>
	public static CharUpgradeManager Instance {
		get {
			if (sInstance == null) {
				sInstance = FindObjectOfType<CharUpgradeManager> ();
			}
			return sInstance;
		}
	}
    
    
    
	// Use this for initialization
	void Start () {
    
	}
    
	// Update is called once per frame
	void Update () {
    
	}
    
	/// <summary>
	/// Reads the upgrade's Name; the four-argument overload below reads the name of one level
	/// instead.
	/// </summary>
	public string getUpgradeName (int Role, int chartype, int upgrade) {

		string upgradeName = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].Name;
		return upgradeName;
	}
    
    
	public string getUpgradeName (int Role, int chartype, int upgrade, int upgradeLevel) {

		string upgradeName = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades  [upgrade].upgradeLevels [upgradeLevel].upgradeName;
		return upgradeName;
	}

	/// <summary>
	/// Costs are stored and returned as strings.
	/// </summary>
	public string getUpgradeCostInCoins (int Role, int chartype, int upgrade, int upgradeLevel) {

		string costInCoins = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades  [upgrade].upgradeLevels [upgradeLevel].costInCoins;
		return costInCoins;
	}
    
	public string getUpgradeCostInGold (int Role, int chartype, int upgrade, int upgradeLevel) {

		string costInGold = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades  [upgrade].upgradeLevels [upgradeLevel].premiumCost;
		return costInGold;
	}
    
	public int getNoOfUpgrades (int Role, int chartype) {

		int noOfUpgrades = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades.Count;
		return noOfUpgrades;
	}
    
	/// <summary>
	/// Returns the level count of the given upgrade; the upgradeLevel argument does not change the
	/// result.
	/// </summary>
	public int getNoOfUpgradeLevels (int Role, int chartype, int upgrade, int upgradeLevel) {

		int noOfUpgradeLevels = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades  [upgrade].upgradeLevels.Count;
		return noOfUpgradeLevels;
	}
    
	/// <summary>
	/// itemLevel counts the levels already bought, from 0 up to the number of levels.
	/// </summary>
	public int getItemUpgradeLevel (int Role, int chartype, int upgrade) {
		
		int itemUpgradeLevel = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].itemLevel;
		return itemUpgradeLevel;
		

	}
    
	/// <summary>
	/// Returns the level's upgradeStat cast to int.
	/// </summary>
	public int getItemUpgradeWhichStat (int Role, int chartype, int upgrade, int upgradeLevel) {

		int upgradeStat = (int)GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo>().upgrades [upgrade].upgradeLevels [upgradeLevel].upgradeStat;
		return upgradeStat;
	}
    
	public float getItemUpgradeStatValue (int Role, int chartype, int upgrade, int upgradeLevel) {

		float statValue = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades[upgrade].upgradeLevels[upgradeLevel].statIncrementVal;
		return statValue;
	}

	/// <summary>
	/// Raises itemLevel by one only while it is below the level count, so with three levels it
	/// stops at 3. The save call runs whether or not the level moved.
	/// </summary>
	public void incrementItemUpgradeLevel (int Role, int chartype, int upgrade) {
		
		int itemUpgradeLevel = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].itemLevel;
		if (itemUpgradeLevel < GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].upgradeLevels.Count) {
			GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].itemLevel++;
		}
		
		SaveDBManager.Instance.updateUpgradeLevelofItemInSaveDB (Role, chartype, upgrade);

	}
    
	/// <summary>
	/// The maximum is reached when itemLevel equals the level count.
	/// </summary>
	public bool isItemMaxUpgradeLevelReached (int Role, int chartype, int upgrade) {

		int itemUpgradeLevel = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].itemLevel;
		if (itemUpgradeLevel == GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].upgradeLevels.Count) {
			return true;
		} else {
			return false;
		}
	}
    
	/// <summary>
	/// Splits id on underscores and uses the third and fourth parts as upgrade and level indexes:
	/// "a_b_2_1" gives upgrade 2, level 1. Fewer than four parts throws IndexOutOfRangeException,
	/// and a part that is not a number throws FormatException.
	/// </summary>
	public int getUpgradeArrivalTimerValue (string id) {
		int upgrade=0, upgradeLevel=0;

		char[] spaceChar = {'_'};
		string[] waitTimeList = id.Split (spaceChar);
		upgrade = int.Parse (waitTimeList[2]);
		upgradeLevel = int.Parse (waitTimeList[3]);
		int arrivalTimerValue = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].upgradeLevels [upgradeLevel].arrivalTime;
		return arrivalTimerValue;
	}
    
	public int getUpgradeArrivalTimerCost (int Role, int chartype, int upgrade, int upgradeLevel) {

		int arrivalTimerCost = GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [upgrade].upgradeLevels [upgradeLevel].arrivalTimeCost;
		return arrivalTimerCost;
	}
    
	/// <summary>
	/// Restores each upgrade's itemLevel from the save data. For any slot with a level above 0, the
	/// matching CharDBManager stat is replaced by the saved value; slots at level 0 leave the stat
	/// as it is.
	/// </summary>
	public void setCharUpgradeValuesFromSaveDB (int Role, int chartype) {
		int noOfUpgrades = getNoOfUpgrades (Role, chartype);
		for (int i = 0; i < noOfUpgrades; i++) {
			GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [i].itemLevel = SaveDBManager.Instance.getUpgradeLevelofItemFromSaveDB (Role, chartype, i);
			// Slots map to stats in this order: 0 power, 1 stability, 2 melee power, 3 range, 4
			// zoom, 5 clip size. This order differs from the order of CharDBManager.Stats.
			if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [i].itemLevel > 0 && i == 0) {
				CharDBManager.Instance.initGunPower (Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles [Role].characterList [chartype].gunPower);
			}
            if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo>().upgrades[i].itemLevel > 0 && i == 1)
            {
                CharDBManager.Instance.initGunStability(Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles[Role].characterList[chartype].gunStability);
            }
            if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo>().upgrades[i].itemLevel>0 && i==2)
            {
                CharDBManager.Instance.initGunMeleePower(Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles[Role].characterList[chartype].gunMeleePower);
            }
            if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo>().upgrades[i].itemLevel > 0 && i == 3)
            {
				CharDBManager.Instance.initGunRange (Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles [Role].characterList [chartype].gunRange);
			}
			if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo> ().upgrades [i].itemLevel > 0 && i == 4) {
				CharDBManager.Instance.initGunZoom (Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles [Role].characterList [chartype].gunZoom);
			}
            if (GameHeroManager.Instance.CurrSelected.GetComponent<CharAssetInfo>().upgrades[i].itemLevel > 0 && i == 5)
            {
                CharDBManager.Instance.initGunClipSize(Role, chartype, SaveDBManager.Instance.saveDBRef.characterRoles[Role].characterList[chartype].gunClipSize);
            }
        }
	}
}
