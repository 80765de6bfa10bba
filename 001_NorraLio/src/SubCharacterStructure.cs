using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds only nested types; code refers to them as SubCharacterStructure.CharacterSubCategory and
/// SubCharacterStructure.UpgradeStructure.
/// </summary>
public class SubCharacterStructure
{
    [Serializable]
    public class CharacterSubCategory
    {
        public string Name = "Upgrades";

        //upgradeCategory
        public int itemLevel;
        /// <summary>
        /// One entry per upgrade level; itemLevel reads as the current position in this list.
        /// </summary>
        public List<UpgradeStructure> upgradeLevels;

    }

    [Serializable]
    public class UpgradeStructure
    {
        public string upgradeName;
        public string assetBundle;

        public CharDBManager.Stats upgradeStat;
        public float statIncrementVal;
        /// <summary>
        /// Costs are strings here, unlike the int prices in CharStructure, so callers must parse
        /// them, e.g. "1000" to 1000.
        /// </summary>
        public string costInCoins; //number in numeric format 1000
        public string premiumCost; //number in numeric format 1000
        public int arrivalTime;
        public int arrivalTimeCost; //number in numeric format 1000

        public CharDBManager.Stats premiumupgradeStat;
        public int premiumstatIncrementVal;
        public string premiumcostInCoins; //number in numeric format 1000
        public string premiumcostInGold; //number in numeric format 1000
    }


}
