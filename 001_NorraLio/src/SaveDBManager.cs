/*
 * Keeps the player's persistent progress in one SaveDataInfo graph and moves it between disk,
 * through SavedData, and the managers for characters, chapters, currency and XP. Awake calls
 * loadSaveDB, which either deep-copies an existing save into tempSaveDBRef or marks a first launch
 * and starts from an empty SaveDataInfo, then pushes currency, XP and unlocked chapters into their
 * managers. initCharDataSaving and initChapterDataSaving rebuild the role and chapter arrays at
 * the sizes passed in and, when tempSaveDBRef holds an earlier save, carry its values over, so
 * they depend on loadSaveDB having run first. Each update method copies one value into saveDBRef
 * and at once writes the whole graph back to disk, while the get methods read straight from
 * saveDBRef.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;
public class SaveDBManager : MonoBehaviour
{

    /// <summary>
    /// Cached scene instance; stays null until Instance first finds a SaveDBManager.
    /// </summary>
    private static SaveDBManager sInstance = null;

    public static SaveDBManager Instance
    {
        get
        {
            // The scene search repeats on every access while no SaveDBManager exists, and Instance
            // returns null in that case.
            if (sInstance == null)
            { // If we don't have it already
                sInstance = FindObjectOfType(typeof(SaveDBManager)) as SaveDBManager;
            }
            return sInstance;
        }
    }


    /// <summary>
    /// Sets how many upgrade slots initCharDataSaving gives every character; as a public
    /// MonoBehaviour field it can be changed in the Inspector, so 6 is just the default.
    /// </summary>
    public int _maxUpgrades = 6;   //max no of upgrades for each item
    /// <summary>
    /// Number of mission types updateChapterDBFromSaveDB walks through; with the default 5 it
    /// visits indices 0 to 4, matching the five categories listed on LastChapterPlayedStructure.
    /// </summary>
    public int _noOfMissionTypes = 5;   //max no of mission types


    /// <summary>
    /// saveDBRef is the live save that gets written to disk; tempSaveDBRef is the separate copy of
    /// a stored save built by copyExistingFromSave, and stays null on a first launch so the init
    /// methods skip their merge step.
    /// </summary>
    public SaveDataInfo saveDBRef, tempSaveDBRef;

    /// <summary>
    /// Set in loadSaveDB during Awake and read in Start, which Unity runs later, so the
    /// first-launch check sees the loaded result.
    /// </summary>
    bool isFirstTimeLaunch;
    // Use this for initialization
    void Awake()
    {
        // Loading in Awake means saveDBRef and the manager values are in place before any Start
        // method in the scene runs.
        loadSaveDB(); //initialise character dbs


    }

    // Use this for initialization
    void Start()
    {
        if(isFirstTimeLaunch)
        {
            isFirstTimeLaunch = false;
            // Sent once, on the launch where loadSaveDB found nothing stored.
            CommonAnalyticAdapter.Instance.LogEventWithParams(
            "gameStart",
           new Dictionary<string, System.Object> { { "Game Launch", "First Launch" } }
      );
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    //load SaveDB

    //This only happens when proper saveDB doesn't exist
    //and no default references for saveDB exists, which will be the Save manager DB
    //load save data will automatically not add save data if nothing is saved
    public void loadSaveDB()
    {
        // GetData's result is cast to SaveDataInfo; null is treated as no save on disk.
        saveDBRef = (SaveDataInfo)SavedData.GetData(SavedData.LOCAL_DISK_DATA.LOCAL_SAVEDB);

        if (saveDBRef != null)
        {
            // Takes a deep copy before any init method replaces saveDBRef's arrays, so the stored
            // values survive the rebuild and can be merged back.
            copyExistingFromSave();

        }

        // Only this path sets the first-launch flag. The new SaveDataInfo has null characterRoles
        // and a one-element lastChapterPlayed whose entry is null until the init methods fill
        // them.
        if (saveDBRef == null)
        {
            isFirstTimeLaunch = true;

            //if empty/first time set default value
            //now create a new reference to store initial values
            saveDBRef = new SaveDataInfo();
        }

        //read dbs    
        initialiseData();
    }

    //init Character Data Saving DB.... maxRoles = max no of roles in the game. Sub role wll be calculated from maxRoles
    public void initCharDataSaving(int maxRoles)
    {
        //init character data
        saveDBRef.characterRoles = new SaveDataStructure[maxRoles];
        // Builds the tree in stages: role objects, a two-slot character array per role, the
        // character objects, an upgrade array of _maxUpgrades per character, then each upgrade
        // object. For maxRoles 3 with the default 6 upgrades that gives 3 roles, 6 characters and
        // 36 upgrade entries, all zeroed.
        for (int ind = 0; ind < maxRoles; ind++)
        {
            saveDBRef.characterRoles[ind] = new SaveDataStructure();
        }
        for (int ind = 0; ind < maxRoles; ind++)
        {
            saveDBRef.characterRoles[ind].characterList = null;
            // Every role gets exactly two characters whatever maxRoles is; the same 2 appears in
            // the later loops, and all of them have to agree or the loops index past the arrays.
            int noOfSubRoles = 2;
            Debug.Log(ind + " subRoles " + noOfSubRoles);
            saveDBRef.characterRoles[ind].characterList = new SaveCharStructure[noOfSubRoles];
        }
        for (int ind = 0; ind < maxRoles; ind++)
        {
            int noOfSubRoles = 2;
            for (int sRole = 0; sRole < noOfSubRoles; sRole++)
            {
                saveDBRef.characterRoles[ind].characterList[sRole] = new SaveCharStructure();
            }
        }
        for (int ind = 0; ind < maxRoles; ind++)
        {
            int noOfSubRoles = 2;
            for (int sRole = 0; sRole < noOfSubRoles; sRole++)
            {
                int noOfUpgrades = _maxUpgrades;
                saveDBRef.characterRoles[ind].characterList[sRole].upgrades = new SaveUpgradeStructure[noOfUpgrades];
            }
        }

        for (int ind = 0; ind < maxRoles; ind++)
        {
            int noOfSubRoles = 2;
            for (int sRole = 0; sRole < noOfSubRoles; sRole++)
            {
                int noOfUpgrades = _maxUpgrades;
                for (int up = 0; up < noOfUpgrades; up++)
                {
                    saveDBRef.characterRoles[ind].characterList[sRole].upgrades[up] = new SaveUpgradeStructure();
                }
            }
        }
        // With an earlier save loaded, the fresh entries are replaced from tempSaveDBRef; on a
        // first launch the zeroed tree is kept.
        if (tempSaveDBRef != null)
        {
            updateCharSaveDBFromExisting();
        }
    }

    /// <summary>
    /// Rebuilds lastChapterPlayed as noOfChapters entries of noOfMissionTypes slots each, copies
    /// both mission counters back from tempSaveDBRef when it exists, then unlocks levels through
    /// ChapterDBManager.
    /// </summary>
    public void initChapterDataSaving(int noOfChapters, int noOfMissionTypes)
    {
        saveDBRef.lastChapterPlayed = new LastChapterPlayedStructure[noOfChapters];
        for (int ind = 0; ind < noOfChapters; ind++)
        {
            saveDBRef.lastChapterPlayed[ind] = new LastChapterPlayedStructure();
        }
        for (int ind = 0; ind < noOfChapters; ind++)
        {
            saveDBRef.lastChapterPlayed[ind].missionsTypesPlayed = new LastChapterPlayedSubCategory[noOfMissionTypes];
        }
        for (int ind = 0; ind < noOfChapters; ind++)
        {
            for (int missionType = 0; missionType < noOfMissionTypes; missionType++)
            {
                saveDBRef.lastChapterPlayed[ind].missionsTypesPlayed[missionType] = new LastChapterPlayedSubCategory();
            }
        }
        if (tempSaveDBRef != null)
        {
            for (int ind = 0; ind < noOfChapters; ind++)
            {
                // Chapters past the stored count keep zeros: with noOfChapters 4 and two stored
                // chapters, chapters 0 and 1 get their saved counters and 2 and 3 stay at 0. The
                // inner loop follows the stored mission-type count of each chapter.
                if (ind < tempSaveDBRef.lastChapterPlayed.Length)
                {
                    for (int missionType = 0;
                        missionType < tempSaveDBRef.lastChapterPlayed[ind].missionsTypesPlayed.Length;
                        missionType++)
                    {
                        saveDBRef.lastChapterPlayed[ind].missionsTypesPlayed[missionType].lastMissionPlayed =
                            tempSaveDBRef.lastChapterPlayed[ind].missionsTypesPlayed[missionType].lastMissionPlayed;
                        saveDBRef.lastChapterPlayed[ind].missionsTypesPlayed[missionType].maxMissionsPlayed =
                            tempSaveDBRef.lastChapterPlayed[ind].missionsTypesPlayed[missionType].maxMissionsPlayed;
                    }
                }
            }
        }
        //unlock level
        ChapterDBManager.Instance.UnlockLevels(0);
        // UnlockLevels is called for 0 and 1 on every call, first launch or not.
        ChapterDBManager.Instance.UnlockLevels(1);
    }

    /// <summary>
    /// Writes the whole saveDBRef graph, not just the changed field; every update method below ends
    /// with this call.
    /// </summary>
    public void saveDBinSavedata()
    {
        //store loaded value back on disk
        SavedData.StoreData(
            SavedData.LOCAL_DISK_DATA.LOCAL_SAVEDB,
            saveDBRef);
    }

    //Every time the app launches
    public void initialiseData()
    {
        // Runs on each launch after loading, so these managers start from the saved values; on a
        // first launch all four read 0 from the new SaveDataInfo.
        CurrencyManager.Instance.CurrentIngameCurrency = getInGameCurrencyfromSaveDB();
        CurrencyManager.Instance.PremiumCurrency = getPremiumCurrencyfromSaveDB();
        XPManager.Instance.CurrentXP = getGameXPfromSaveDB();
        ChapterDBManager.Instance.chaptersUnlocked = getChapterUnlockedFromSaveDB();

        //Intialise powers first time

        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_POWER_PRECISION.ToString()))
        {
            // Each power preference is seeded with 2 only when its key, looked up by the enum
            // value's name, is absent, so values already stored are kept.
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_PRECISION, 2);
        }
        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_POWER_SLOWTIME.ToString()))
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_SLOWTIME, 2);
        }
        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_POWER_RELOAD.ToString()))
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_RELOAD, 2);
        }
        if (!PlayerPrefs.HasKey(SavedData.INT_PREF.PREF_POWER_TARGET.ToString()))
        {
            SavedData.StoreData(SavedData.INT_PREF.PREF_POWER_TARGET, 2);
        }
    }

    //set temporary value using previous data structure
    public void copyExistingFromSave()
    {
        // Mirrors the save tree level by level, sizing each array from the stored lengths rather
        // than the current game sizes, so a save made with fewer or more roles, characters or
        // upgrades is copied at its own size. Needs characterRoles, every characterList and every
        // upgrades array in the loaded save to be non-null.
        tempSaveDBRef = new SaveDataInfo();

        //copy character db temporarily
        int roleSize = saveDBRef.characterRoles.Length;
        tempSaveDBRef.characterRoles = new SaveDataStructure[roleSize];
        for (int i = 0; i < roleSize; i++)
        {
            tempSaveDBRef.characterRoles[i] = new SaveDataStructure();
        }
        for (int role = 0; role < roleSize; role++)
        {
            var subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
            tempSaveDBRef.characterRoles[role].characterList = new SaveCharStructure[subRoleSize];
        }

        for (int role = 0; role < roleSize; role++)
        {
            var subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
            for (int subRole = 0; subRole < subRoleSize; subRole++)
            {
                tempSaveDBRef.characterRoles[role].characterList[subRole] = new SaveCharStructure();
            }
        }
        //upgrades
        for (int role = 0; role < roleSize; role++)
        {
            int subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
            for (int subRole = 0; subRole < subRoleSize; subRole++)
            {
                int noOfUpgrades = saveDBRef.characterRoles[role].characterList[subRole].upgrades.Length;
                tempSaveDBRef.characterRoles[role].characterList[subRole].upgrades =
                    new SaveUpgradeStructure[noOfUpgrades];
            }
        }
        for (int role = 0; role < roleSize; role++)
        {
            int subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
            for (int subRole = 0; subRole < subRoleSize; subRole++)
            {
                int noOfUpgrades = saveDBRef.characterRoles[role].characterList[subRole].upgrades.Length;
                for (int up = 0; up < noOfUpgrades; up++)
                {
                    tempSaveDBRef.characterRoles[role].characterList[subRole].upgrades[up] =
                        new SaveUpgradeStructure();
                }
            }
        }

        // Per character only the gun stats, availabilityState and each upgradeLevel are carried;
        // charLevel, isCharacterPurchased, name and chaptersPlayed are left at their defaults in
        // the copy.
        for (int role = 0; role < roleSize; role++)
        {
            int subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
            for (int subRole = 0; subRole < subRoleSize; subRole++)
            {
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunPower =
                    saveDBRef.characterRoles[role].characterList[subRole].gunPower;
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunRange =
                    saveDBRef.characterRoles[role].characterList[subRole].gunRange;
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunZoom =
                    saveDBRef.characterRoles[role].characterList[subRole].gunZoom;
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunStability =
                    saveDBRef.characterRoles[role].characterList[subRole].gunStability;
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunClipSize =
                    saveDBRef.characterRoles[role].characterList[subRole].gunClipSize;
                tempSaveDBRef.characterRoles[role].characterList[subRole].gunMeleePower =
                    saveDBRef.characterRoles[role].characterList[subRole].gunMeleePower;

                tempSaveDBRef.characterRoles[role].characterList[subRole].availabilityState =
                    saveDBRef.characterRoles[role].characterList[subRole].availabilityState;

                int noOfUpgrades = saveDBRef.characterRoles[role].characterList[subRole].upgrades.Length;
                for (int up = 0; up < noOfUpgrades; up++)
                {
                    tempSaveDBRef.characterRoles[role].characterList[subRole].upgrades[up].upgradeLevel =
                        saveDBRef.characterRoles[role].characterList[subRole].upgrades[up].upgradeLevel;
                }
            }
        }

        //Chapter Save
        int noOfChapters = saveDBRef.lastChapterPlayed.Length;
        // Chapter progress is copied the same way, sized from the stored chapter and mission-type
        // counts.
        tempSaveDBRef.lastChapterPlayed = new LastChapterPlayedStructure[noOfChapters];
        for (int chp = 0; chp < noOfChapters; chp++)
        {
            tempSaveDBRef.lastChapterPlayed[chp] = new LastChapterPlayedStructure();
        }
        for (int chp = 0; chp < noOfChapters; chp++)
        {
            int noOfMissiontypes = saveDBRef.lastChapterPlayed[chp].missionsTypesPlayed.Length;
            tempSaveDBRef.lastChapterPlayed[chp].missionsTypesPlayed = new LastChapterPlayedSubCategory[
                noOfMissiontypes];
        }

        for (int chp = 0; chp < noOfChapters; chp++)
        {
            int noOfMissiontypes = saveDBRef.lastChapterPlayed[chp].missionsTypesPlayed.Length;
            for (int missionType = 0; missionType < noOfMissiontypes; missionType++)
            {
                tempSaveDBRef.lastChapterPlayed[chp].missionsTypesPlayed[missionType] =
                    new LastChapterPlayedSubCategory();
            }
        }

        for (int chp = 0; chp < noOfChapters; chp++)
        {
            int noOfMissiontypes = saveDBRef.lastChapterPlayed[chp].missionsTypesPlayed.Length;
            for (int missionType = 0; missionType < noOfMissiontypes; missionType++)
            {
                tempSaveDBRef.lastChapterPlayed[chp].missionsTypesPlayed[missionType].lastMissionPlayed =
                    saveDBRef.lastChapterPlayed[chp].missionsTypesPlayed[missionType].lastMissionPlayed;
                tempSaveDBRef.lastChapterPlayed[chp].missionsTypesPlayed[missionType].maxMissionsPlayed =
                    saveDBRef.lastChapterPlayed[chp].missionsTypesPlayed[missionType].maxMissionsPlayed;
            }
        }
        // Reads role 0, character 0, so the loaded save has to hold at least one of each when this
        // runs.
        Debug.Log("  saveDBRef.characterRoles [0].characterList [0].gunPower  " +
                  saveDBRef.characterRoles[0].characterList[0].gunPower);
    }

    //update using existing SaveDB, called after any saveDB format changes
    public void updateCharSaveDBFromExisting()
    {
        //character
        int roleSize = saveDBRef.characterRoles.Length;

        //update role
        for (int role = 0; role < roleSize; role++)
        {
            // Role slots present in both saves are set to the temporary role objects themselves,
            // which brings back the saved character arrays and their lengths. Example: with two
            // saved roles and maxRoles 3, roles 0 and 1 become the copied objects and role 2 keeps
            // its new zeroed entry.
            if (role < tempSaveDBRef.characterRoles.Length)
            {
                //copy across modified entries
                saveDBRef.characterRoles[role] = tempSaveDBRef.characterRoles[role];
            }
        }

        //update subrole
        for (int role = 0; role < roleSize; role++)
        {
            if (role < tempSaveDBRef.characterRoles.Length)
            {
                // Because overlapping role slots already point at the temporary objects, this
                // length is the saved one and each character is put back into its own slot.
                var subRoleSize = saveDBRef.characterRoles[role].characterList.Length;
                for (int subRole = 0; subRole < subRoleSize; subRole++)
                {
                    if (subRole < tempSaveDBRef.characterRoles[role].characterList.Length)
                    {
                        saveDBRef.characterRoles[role].characterList[subRole] =
                            tempSaveDBRef.characterRoles[role].characterList[subRole];
                    }
                }
            }
        }
        //update upgrade
        for (int role = 0; role < tempSaveDBRef.characterRoles.Length; role++)
        {
            // Walks the temporary save's sizes and writes each upgrade into the role objects
            // installed by the loops above.
            for (int subRole = 0; subRole < tempSaveDBRef.characterRoles[role].characterList.Length; subRole++)
            {
                for (int up = 0; up < tempSaveDBRef.characterRoles[role].characterList[subRole].upgrades.Length; up++)
                {
                    saveDBRef.characterRoles[role].characterList[subRole].upgrades[up] =
                        tempSaveDBRef.characterRoles[role].characterList[subRole].upgrades[up];
                }
            }
        }
    }

    //update save using DB
    //updates stored data and loads into Memory during app launch
    //use first saveDb
    public void updateCharDBFromSaveDB()
    {
        //update curr role from current save db
        CharDBManager.Instance.currentRole = getCurrentRoleFromSaveDB();
        // The selected role and sub-role go to CharDBManager before the availability states.
        CharDBManager.Instance.currentSubRole = getCurrentSubRoleFromSaveDB();

        for (int role = 0; role < CharDBManager.Instance.getNoOfRoles(); role++)
        {
            for (int subRole = 0; subRole < CharDBManager.Instance.getNoOfSubRoles(role); subRole++)
            {
                // Bounds are checked against the save, so characters CharDBManager has but the
                // save lacks keep the state CharDBManager already holds; with 3 roles in
                // CharDBManager and 2 saved, role 2 is skipped.
                if (role < saveDBRef.characterRoles.Length && subRole < saveDBRef.characterRoles[role].characterList.Length)
                {
                    //update availibility state for subRole
                    CharDBManager.Instance.setCharAvailabilityState(role, subRole,
                        Instance.getCharAvailabilityfromSaveDB(role, subRole));
                }
            }
        }
    }

    //Update chapter for mission type if the saved chapter is higher than what class var has
    public void updateChapterDBFromSaveDB(int chapterNo)
    {
        // Hands each mission type of chapterNo to ChapterDBManager.updateMaxMissionPlayed, using
        // the count in _noOfMissionTypes.
        for (int missionType = 0; missionType < Instance._noOfMissionTypes; missionType++)
        {
            ChapterDBManager.Instance.updateMaxMissionPlayed(chapterNo, missionType);
        }
    }

    //get gunPower from save data
    public float getGunPowerFromSaveDB(int role, int character)
    {
        // Reads straight from saveDBRef with no bounds check; an out-of-range role or character
        // throws IndexOutOfRangeException, as in the other getters taking indices.
        float retval = saveDBRef.characterRoles[role].characterList[character].gunPower;
        return retval;
    }

    public float getGunRangeFromSaveDB(int role, int character)
    {
        float retval = saveDBRef.characterRoles[role].characterList[character].gunRange;
        return retval;
    }

    public float getGunZoomFromSaveDB(int role, int character)
    {
        float retval = saveDBRef.characterRoles[role].characterList[character].gunZoom;
        return retval;
    }

    public float getGunStabilityFromSaveDB(int role, int character)
    {
        float retval = saveDBRef.characterRoles[role].characterList[character].gunStability;
        return retval;
    }

    public float getClipSizeFromSaveDB(int role, int character)
    {
        float retval = saveDBRef.characterRoles[role].characterList[character].gunClipSize;
        return retval;
    }

    public float getMeleePowerFromSaveDB(int role, int character)
    {
        float retval = saveDBRef.characterRoles[role].characterList[character].gunMeleePower;
        return retval;
    }

    //item Upgrade Get Set DB
    public int getUpgradeLevelofItemFromSaveDB(int role, int character, int whichUpgrade)
    {
        // whichUpgrade runs from 0 to the character's upgrade count minus one, which is
        // _maxUpgrades for trees built by initCharDataSaving.
        int retval = saveDBRef.characterRoles[role].characterList[character].upgrades[whichUpgrade].upgradeLevel;
        return retval;
    }

    /// get Save dbs
    public int getCurrentCoinsFromSaveDB() // Don't use this anymore
    {
        int retval = saveDBRef.coins;
        return retval;
    }

    public int getCurrentRoleFromSaveDB()
    {
        // Feeds CharDBManager.currentRole in updateCharDBFromSaveDB; updateCurrentRoleInSaveDB
        // stores it.
        int currRole = saveDBRef.currentRole;
        return currRole;
    }

    public int getCurrentSubRoleFromSaveDB()
    {
        int currsubRole = saveDBRef.subRole;
        return currsubRole;
    }

    public int getChapterUnlockedFromSaveDB()
    {
        int chap = saveDBRef.chaptersUnlocked;
        return chap;
    }

    public int getMaxMissionPlayedFromSaveDB(int chapterNo, int missionType)
    {
        int retVal = saveDBRef.lastChapterPlayed[chapterNo].missionsTypesPlayed[missionType].maxMissionsPlayed;
        return retVal;
    }

    public int getGameXPfromSaveDB()
    {
        int retVal = saveDBRef.gameXP;
        return retVal;
    }

    public int getInGameCurrencyfromSaveDB()
    {
        int retVal = saveDBRef.InGameCurrency;
        return retVal;
    }

    public int getPremiumCurrencyfromSaveDB()
    {
        int retVal = saveDBRef.premiumCurrency;
        return retVal;
    }

    public int getCharAvailabilityfromSaveDB(int role, int character)
    {
        int retVal = saveDBRef.characterRoles[role].characterList[character].availabilityState;
        return retVal;
    }

    //update save dbs

    //use char index and type
    public void updateGunPowerInSaveDB(int role, int character)
    {
        // The value comes from CharDBManager rather than a parameter, so CharDBManager must
        // already hold the new stat before this is called; the gun setters below follow the same
        // pattern.
        saveDBRef.characterRoles[role].characterList[character].gunPower =
            (CharDBManager.Instance.getGunPower(role, character));
        saveDBinSavedata();
    }

    public void updateGunRangeInSaveDB(int role, int character)
    {
        saveDBRef.characterRoles[role].characterList[character].gunRange =
            (CharDBManager.Instance.getGunRange(role, character));
        saveDBinSavedata();
    }

    public void updateGunZoomInSaveDB(int role, int character)
    {
        saveDBRef.characterRoles[role].characterList[character].gunZoom =
            (CharDBManager.Instance.getGunZoom(role, character));
        saveDBinSavedata();
    }

    public void updateGunStabilityInSaveDB(int role, int character)
    {
        saveDBRef.characterRoles[role].characterList[character].gunStability =
            (CharDBManager.Instance.getGunStability(role, character));
        saveDBinSavedata();
    }

    public void updateClipSizeInSaveDB(int role, int character)
    {
        saveDBRef.characterRoles[role].characterList[character].gunClipSize =
            (CharDBManager.Instance.getGunClipSize(role, character));
        saveDBinSavedata();
    }

    public void updateMeleePowerInSaveDB(int role, int character)
    {
        saveDBRef.characterRoles[role].characterList[character].gunMeleePower =
            (CharDBManager.Instance.getGunMeleePower(role, character));
        saveDBinSavedata();
    }

    //Item Upgrade level set
    public void updateUpgradeLevelofItemInSaveDB(int role, int character, int whichUpgrade)
    {
        // Same pattern, with CharUpgradeManager supplying the level for this role, character and
        // upgrade slot.
        saveDBRef.characterRoles[role].characterList[character].upgrades[whichUpgrade].upgradeLevel =
            CharUpgradeManager.Instance.getItemUpgradeLevel(role, character, whichUpgrade);
        saveDBinSavedata();
    }

    //set max chapter played
    public void updateLastPlayedChapterMissionsPlayed(int chapterNo, int missiontype, int val)
    {
        // Takes the value directly and stores it without comparing against the saved one, so
        // whatever val is passed replaces the stored count.
        saveDBRef.lastChapterPlayed[chapterNo].missionsTypesPlayed[missiontype].maxMissionsPlayed = val;
        saveDBinSavedata();
    }


    //set
    public void updateXPInSaveDB()
    {
        // XP and the two currencies are copied from their managers, the same fields initialiseData
        // fills at launch, so values round-trip across sessions.
        saveDBRef.gameXP = XPManager.Instance.CurrentXP;
        saveDBinSavedata();
    }

    public void updateInGameCurrencyInSaveDB()
    {
        saveDBRef.InGameCurrency = CurrencyManager.Instance.CurrentIngameCurrency;
        saveDBinSavedata();
    }

    public void updatePremiumCurrencyInSaveDB()
    {
        saveDBRef.premiumCurrency = CurrencyManager.Instance.PremiumCurrency;
        saveDBinSavedata();
    }

    public void updateCurrentRoleInSaveDB(int role)
    {
        // Takes the role directly; updateCharDBFromSaveDB later hands it back to
        // CharDBManager.currentRole.
        saveDBRef.currentRole = role;
        saveDBinSavedata();
    }

    public void updateCurrentSubRoleInSaveDB(int subRole)
    {
        saveDBRef.subRole = subRole;
        saveDBinSavedata();
    }

    public void updateChaptersUnlockedInSaveDB()
    {
        // Copies ChapterDBManager.chaptersUnlocked, the field initialiseData sets from the save at
        // launch.
        saveDBRef.chaptersUnlocked = ChapterDBManager.Instance.chaptersUnlocked;
        saveDBinSavedata();
    }

    public void updateCharAvailabilityInSaveDB(int role, int character)
    {
        // Pairs with updateCharDBFromSaveDB, which copies this state back into CharDBManager.
        saveDBRef.characterRoles[role].characterList[character].availabilityState =
            CharDBManager.Instance.getCharAvailabilityState(role, character);
        saveDBinSavedata();
    }
}
/// <summary>
/// Root of the saved graph; this object and everything nested under it is stored and loaded as one
/// unit through SavedData.
/// </summary>
[Serializable]
public class SaveDataInfo
{
    /// <summary>
    /// Read only by getCurrentCoinsFromSaveDB; currency loading and saving go through
    /// InGameCurrency and premiumCurrency.
    /// </summary>
    public int coins;              // The amount the player owns
    public int currentRole; //saves the character selected role character
    public int subRole; //saves the character selected by the user
    public int chaptersUnlocked;    //no of levels unlocked
    public int gameXP;
    /// <summary>
    /// Kept private with SerializeField and reached through the InGameCurrency property, which the
    /// manager uses both when loading and when saving.
    /// </summary>
    [SerializeField]
    int inGameCurrency;
    public int premiumCurrency;
    [SerializeField]
    public SaveDataStructure[] characterRoles;
    //array of last chapter played by user
    public LastChapterPlayedStructure[] lastChapterPlayed = new LastChapterPlayedStructure[1];


    // Use this for initialization
    void Start()
    {
    }
    public int InGameCurrency
    {
        get { return inGameCurrency; }
        set { inGameCurrency = value; }
    }


    // Update is called once per frame
    void Update()
    {

    }
}

//per role data structure for saving
[Serializable]
public class SaveDataStructure
{
    /// <summary>
    /// One entry per character of the role; initCharDataSaving creates two.
    /// </summary>
    [SerializeField]
    public SaveCharStructure[] characterList;
    public int charLevel; //unlock level
    public bool isCharacterPurchased;
    public string name = "Roles";
}

//per character data structure 
[Serializable]
public class SaveCharStructure
{
    public float gunPower;
    public float gunRange;
    public float gunZoom;
    public float gunStability;
    public float gunClipSize;
    public float gunMeleePower;

    /// <summary>
    /// Copied to and from CharDBManager by updateCharDBFromSaveDB and
    /// updateCharAvailabilityInSaveDB.
    /// </summary>
    public int availabilityState; //locked , unlocked...some upgradation has been done, purchased
    //what chapters player has played with character (Not Using it now)
    public System.Collections.Generic.List<LastChapterPlayedStructure> chaptersPlayed;
    /// <summary>
    /// Starts as 6 null slots; initCharDataSaving replaces it with _maxUpgrades filled entries.
    /// </summary>
    [SerializeField]
    public SaveUpgradeStructure[] upgrades = new SaveUpgradeStructure[6];
}

//per upgrade data structure for saving
[Serializable]
public class SaveUpgradeStructure
{
    [SerializeField]
    public int upgradeLevel;
}

/// <summary>
/// Indexed by chapter number inside lastChapterPlayed; missionsTypesPlayed is indexed by mission
/// type.
/// </summary>
[Serializable]
//save chapters player 
public class LastChapterPlayedStructure
{
    //0 missions easy 1 medium 2 hard        //missions
    //(***PVP) 3 ncs 4 nes       
    public LastChapterPlayedSubCategory[] missionsTypesPlayed;
}

[Serializable]
public class LastChapterPlayedSubCategory
{
    /// <summary>
    /// Both counters are copied during the merge in copyExistingFromSave and initChapterDataSaving;
    /// maxMissionsPlayed is also read by getMaxMissionPlayedFromSaveDB and set by
    /// updateLastPlayedChapterMissionsPlayed.
    /// </summary>
    public int lastMissionPlayed;
    public int maxMissionsPlayed;
}
