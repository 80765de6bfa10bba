/*
 * Keeps one persistent hero manager that builds the selected hero, either from one of four
 * built-in prefabs chosen by role and sub-role or from a loaded asset bundle, and parks it as a
 * hidden child of itself. Each init overload replaces the current hero, reparents and hides it,
 * and then sets the completion flag; two of them also refresh HeroStats. Other code borrows the
 * hero with TakeOutFromOriginalParent and hands it back with GetBackToOriginalParent, which also
 * destroys thrown weapons. The manager is kept across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using NorraLio.Processes;
using NorraLio.GameStateMachine;

[RequireComponent(typeof(HeroStats))]
public class GameHeroManager : MonoBehaviour 
{
    private static GameHeroManager mInstance;
    /// <summary>
    /// Falls back to a scene search while the static is unset, so callers that run before this
    /// Awake can still reach the manager.
    /// </summary>
    public static GameHeroManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GameHeroManager>();
            }
            return mInstance;
        }
    }

    // get Hero
    [SerializeField]
    private GameObject firstChar;
    [SerializeField]
    private GameObject secondChar;
    [SerializeField]
    private GameObject thirdChar;
    [SerializeField]
    private GameObject fourthChar;

    /// <summary>
    /// The hero instance this manager owns; every create, show, hide and reparent call acts on this
    /// one reference.
    /// </summary>
    private GameObject mCurrSelected;

    public GameObject CurrSelected
    {
        get
        {
            return mCurrSelected;
        }
    }

    // hero avatar
    [SerializeField]
    private Avatar[] _RoleAvatar;

    //parameter to notify the icon reload
    bool mIsSecondHomeVisited = false;

    public bool IsSecondHomeVisited { get { return mIsSecondHomeVisited; } set { mIsSecondHomeVisited = value; } }

    public bool isCharacterInitialisationComplete = false;

    // character stats
    private HeroStats _HeroStatRef;
    
    void Awake()
    {
        // singleton insta for this mono script
        if (mInstance)
        {
            // Destroys a duplicate and stops the rest of Awake from running on it.
            Destroy(gameObject);
            return;
        }
        else
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        _HeroStatRef = GetComponent<HeroStats>();

        // With a character database present, Awake builds the hero only when isFirstChar() is
        // true. Without one it still builds a hero, because initInBuildChar uses the first prefab
        // when the database is missing.
        if (CharDBManager.Instance != null)
        {
            if (CharDBManager.Instance.isFirstChar())
                initGameHeroManager();
        }
        else
        {
           initGameHeroManager(false);
        }
    }

    /// <summary>
    /// Takes the hero from a loaded bundle and, unlike the other overloads, does not refresh
    /// HeroStats. It stores 2 in the database's download-state table at [role][subrole] only after
    /// the completion flag is set.
    /// </summary>
    public void initGameHeroManager(BundleAssetLoadProcess proc, int role, int subrole)
    {
        //The name of the bundle is HERO and it is loaded into the manager
        // setting the avatar
        UpdateCharacter(proc);
        //getting it back to orignal parent before going back
        GetBackToOriginalParent(false);
        // making it off
        TurnOffCharacter();
        isCharacterInitialisationComplete = true;

        //setting character downloaded state
        CharDBManager.Instance.characterDownloadState[role][subrole] = 2;
    }

    public void initGameHeroManager(bool isFromStart=true)
    {       
            // setting the avatar
            UpdateCharacter();
            //getting it back to orignal parent before going back
            GetBackToOriginalParent(false);
            // making it off
            TurnOffCharacter();

        //Setting hero stats
        _HeroStatRef.UpdateStat();

        isCharacterInitialisationComplete = true;
    }

    /// <summary>
    /// The arguments choose the prefab, but UpdateStat reads the database's current role and
    /// sub-role, not these arguments.
    /// </summary>
    public void initGameHeroManager(int role, int subrole)
    {

        // setting the avatar
        UpdateCharacter(role, subrole);
        //getting it back to orignal parent before going back
        GetBackToOriginalParent(false);
        // making it off
        TurnOffCharacter();

        //Setting hero stats
        _HeroStatRef.UpdateStat();

        isCharacterInitialisationComplete = true;
    }


    // From asset loading while norralio
    public void UpdateCharacter(BundleAssetLoadProcess proc)
    {
        // The previous hero is passed to Destroy before the new one is assigned, so the replaced
        // hero does not linger.
        clearCurrentChar();
        mCurrSelected = proc.GetGameObjectFromAsset();
    }

    // from init local function for lobby visit
    public void UpdateCharacter()
    {
        clearCurrentChar();
        mCurrSelected = initInBuildChar();
    }

    public void UpdateCharacter(int role, int subrole)
    {
        clearCurrentChar();
        mCurrSelected = initInBuildChar(role, subrole);
    }

    // clear all objecst
    public void clearCurrentChar()
    {
        if (mCurrSelected != null)
        {
            Destroy(mCurrSelected);
        }

    }

    // from init
    public GameObject initInBuildChar()
    {
        // Prefab table, shared with the overload below: (0,0) gives the first prefab, (0,1) the
        // second, (1,0) the third and (2,0) the fourth. Any other pair instantiates nothing and
        // returns mCurrSelected as it stands.
        if (CharDBManager.Instance == null)
        {
            mCurrSelected = Instantiate(firstChar) as GameObject;
            return mCurrSelected;
        }
        else if (CharDBManager.Instance.currentRole == 0 && CharDBManager.Instance.currentSubRole == 0)
        {
            mCurrSelected = Instantiate(firstChar) as GameObject;
            return mCurrSelected;

        }

        else if (CharDBManager.Instance.currentRole == 0 && CharDBManager.Instance.currentSubRole == 1)
        {
            mCurrSelected = Instantiate(secondChar) as GameObject;
            return mCurrSelected;

        }

        else if (CharDBManager.Instance.currentRole == 1 && CharDBManager.Instance.currentSubRole == 0)
        {
            mCurrSelected = Instantiate(thirdChar) as GameObject;
            return mCurrSelected;

        }

        else if (CharDBManager.Instance.currentRole == 2 && CharDBManager.Instance.currentSubRole == 0)
        {
            mCurrSelected = Instantiate(fourthChar) as GameObject;
            return mCurrSelected;

        }
        else
            return mCurrSelected;


    }

    public GameObject initInBuildChar(int role, int subrole)
    {
        if (role == 0 && subrole == 0)
        {
            mCurrSelected = Instantiate(firstChar) as GameObject;
            return mCurrSelected;

        }

        else if (role == 0 && subrole == 1)
        {
            mCurrSelected = Instantiate(secondChar) as GameObject;
            return mCurrSelected;

        }

        else if (role == 1 && subrole == 0)
        {
            mCurrSelected = Instantiate(thirdChar) as GameObject;
            return mCurrSelected;

        }

        else if (role == 2 && subrole == 0)
        {
            mCurrSelected = Instantiate(fourthChar) as GameObject;
            return mCurrSelected;

        }
        else
            return mCurrSelected;


    }

    // back to head parent local object
    public void GetBackToOriginalParent(bool destroy_ = false)
    {
        if (mCurrSelected != null)
        {
            // Thrown weapon objects held by the first HeroScript found in the scene are destroyed
            // before the hero is parked.
            HeroScript heroObj = FindObjectOfType<HeroScript>();
            if (heroObj != null)
            {
                foreach (KeyValuePair<Throwable.ThrowableType, HeroScript.WeaponThrowable> throwableObj in heroObj.ThrowableWeaponDict)
                {
                    if (throwableObj.Value.GO != null)
                        Destroy(throwableObj.Value.GO);
                }
            }

            // Snaps the hero onto the manager with a zeroed local pose and hides it, so the next
            // TakeOutFromOriginalParent starts from a known state.
            mCurrSelected.transform.SetParent(transform);
            mCurrSelected.transform.localPosition = Vector3.zero;
            mCurrSelected.transform.localRotation = Quaternion.identity;
            mCurrSelected.SetActive(false);

            // destroy the gameobject if needed
            if (destroy_)
                Destroy(gameObject);
        }
    }

    // send the heroCurrSelected gameobject to a new parent
    public void TakeOutFromOriginalParent(Transform newParent, bool setactive_ = true)
    {
        // With no hero held, the first child of the scene object named "GameHeroList" is adopted
        // as the current hero.
        if (mCurrSelected == null)
        {            
            GameObject temp = GameObject.Find("GameHeroList");
            
            mCurrSelected = temp.transform.GetChild(0).gameObject;
        }

        // The hero is shown before it is moved. Passing false moves it and leaves its active state
        // as it was.
        if (setactive_)
            TurnOnCharacter();

        mCurrSelected.transform.SetParent(newParent);
        mCurrSelected.transform.localPosition = Vector3.zero;
        mCurrSelected.transform.localRotation = Quaternion.identity;

    }

    /// <summary>
    /// The index must lie inside the serialized avatar array, or the array access throws.
    /// </summary>
    public Avatar GetAvatar(int avatarIndex_)
    {
        return _RoleAvatar[avatarIndex_];
    }

    public void UpdateHeroStat()
    {
        _HeroStatRef.UpdateStat();
    }

    // turn off hero
    public void TurnOffCharacter()
    {
        mCurrSelected.SetActive(false);
    }

    //turn on hero
    public void TurnOnCharacter()
    {
        mCurrSelected.SetActive(true);
    }

    private void OnDestroy()
    {
        // Clears the static only when this object is the registered instance, so destroying a
        // duplicate leaves the live manager reachable.
        if (mInstance == this)
            mInstance = null;
    }
}
