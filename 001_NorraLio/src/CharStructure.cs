using System;
using UnityEngine;

/// <summary>
/// Static character definition: prices, unlock chapter and starting and max gun stats. Only gun
/// stats and availability have a matching slot in SaveCharStructure.
/// </summary>
[Serializable]
public class CharStructure
{
    public string name = "Character";
    public string characterName;
    public string otherInfo;
    public int characterPriceInCoins; //number in numeric format 1000
    public int premiumcharacterPrice; //number in numeric format 1000
    public int charUnlockChapter;
    public int characterPriceInCoinsAfterUnlock; //number in numeric format 1000
    public int premiumcharacterPriceAfterUnlock;
    public string assetBundle;
    /// <summary>
    /// Public and serializable, so it is still written out wherever this class is serialized,
    /// whatever the note beside it says.
    /// </summary>
    public int currentItemUpgradeLevel; //max level to which any of these characters items can be upgraded. This wont be stored in DB, will be accessed through CharDBManager
    //Thus, all characters will have equal max item level
    //Rest of stats. Will be stored in the save file. these are starting stats
    public float gunPower;
    public float gunRange;
    public float gunZoom;
    public float gunStability;
    public float gunClipSize;
    public float gunMeleePower; //not using
    //max stats
    public float maxGunPower;
    public float maxGunRange;
    public float maxGunZoom;
    public float maxGunStability;
    public float maxGunClipSize;
    public float maxGunMeleePower; //not using

    //locked 0, unlocked , purchased 1
    public int availabilityState1;  //will be stored in the save file. Will be accessed through CharDBManager

}
