/*
 * Keeps the character database as a scene singleton and answers every role and character query by
 * indexing into the CharDBInfo component of one live object, charDBRef. Awake fills charDBRef with
 * a copy of the singlecharDB prefab. WaitForManifest and LoadCharDB later swap in the object
 * loaded from the charinfodb asset bundle once the mission manifest is loaded. After each fill or
 * swap, the per-role arrays are rebuilt from the current role and character counts, and
 * SaveDBManager is told the role count. downloadCharacter fetches one character's own bundle and
 * hands it to GameHeroManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NorraLio.Processes;
using NorraLio.GameStateMachine;
using NorraLio.AssetBundles;


public class CharDBManager : MonoBehaviour {
	/// <summary>
	/// Structure:
	/// CharacterRefStructure>>CharacterRefAssets>Character{roleName,roleInfo,gunPower,gunRange,gunZoom,gunStability,gunClipsize,gunMeleePower,characterList(hex, dop_triple, flicker,
	/// hiss,puncher, darth,came) CharacterPrefab(character_model_info, featureToNotEditDuringRun)}
	/// </summary>
	#region CharDB
	public static string charInfoDbAssetBundleName="charinfodb";
	/// <summary>
	/// Cache for Instance; in this class only the Instance getter assigns it.
	/// </summary>
	private static CharDBManager sInstance;


    /// <summary>
    /// Role index of the current character. GetStatValue, isFirstChar and setCharRoles work on this
    /// field and currentSubRole of the singleton.
    /// </summary>
    [SerializeField]
    public int currentRole;

    /// <summary>
    /// Index of the current character within the characterList of role currentRole.
    /// </summary>
    [SerializeField]
    public int currentSubRole;
    
	public GameObject charDB;

	/// <summary>
	/// Prefab copied in Awake so that charDBRef holds a database before any bundle is loaded.
	/// </summary>
	public GameObject singlecharDB;

	/// <summary>
	/// Live database object. Every getter and setter reads its CharDBInfo component, so all results
	/// change when LoadCharDB replaces it.
	/// </summary>
	GameObject charDBRef;
    
	/// <summary>
	/// On first use, finds the first active CharDBManager with FindObjectOfType and caches it;
	/// returns null while none exists.
	/// </summary>
	public static CharDBManager Instance {
		get {
			if (sInstance == null) {
				sInstance = FindObjectOfType<CharDBManager> ();
			}
			return sInstance;
		}
	}
    
	void Awake () {
		LoadSingleCharDB ();
	}
    
	// Update is called once per frame
	void Update () {
    
	}

    /// <summary>
    /// Flat list of character prefabs, read by GetCurrentCharacterPrefab as consecutive blocks of
    /// six per role.
    /// </summary>
    [SerializeField]
    private GameObject[] _CharacterPrefab;

    
	 bool mIsFromMissionSelction = false;

	public bool IsFromMissionSelctionForChar
	{
		get
		{
			return mIsFromMissionSelction;
		}
		set
		{
			mIsFromMissionSelction = value;
		}
	}

	 bool mIsFromCharPromo = false;
	public bool IsFromPromoForChar
	{
		get
		{
			return mIsFromCharPromo;
		}
		set
		{
			mIsFromCharPromo = value;
		}
	}


    /// <summary>
    /// Flattens the pair into one index with a row width of six: role 1 and character 2 give 1 * 6
    /// + 2 = 8. A character index of 6 or more lands in the next role's block, and an index past
    /// the array end throws IndexOutOfRangeException.
    /// </summary>
    public GameObject GetCurrentCharacterPrefab(int currentRole_, int currentSubRole_)
    {
        int index = currentRole_ * 6 + currentSubRole_;
        return _CharacterPrefab[index];
    }

	/// <summary>
	/// Builds the placeholder database and sizes the tracking arrays from it. charDBRef must be set
	/// first, because getNoOfRoles and getNoOfSubRoles read it.
	/// </summary>
	public void LoadSingleCharDB () {
		charDBRef = Instantiate (singlecharDB);
		noOfRoles = getNoOfRoles ();
		initCharDownloadedList ();
		// One inner array per role, each as long as that role's characterList; new entries start
		// at 0, the DOWNLOADING_STATE value.
		characterDownloadState = new int[noOfRoles][];
        
		for (int i = 0; i < noOfRoles; i++) {
			characterDownloadState [i] = new int[getNoOfSubRoles (i)];
			Debug.Log (characterDownloadState.Length + " --- " + characterDownloadState [i].Length);
		}
        
		// Tells SaveDBManager how many roles to prepare storage for.
		SaveDBManager.Instance.initCharDataSaving (noOfRoles);
	}
    
    
    /// <summary>
    /// Values stored in characterDownloadState. NONE and RETRY_DOWNLOAD_STATE follow the three
    /// progress states as 3 and 4.
    /// </summary>
    public const int DOWNLOADING_STATE = 0;
    public const int DOWNLOADED_STATE = 1;
    public const int DOWNLOAD_COMPLETE_STATE = 2;
    /// <summary>
    /// Unlike the download states, these are instance fields; NOT_PURCHASED keeps its default of 0.
    /// </summary>
    public int EQUIP = 1;
    public int EQUIPPED = 2;
    public int NOT_PURCHASED;
    public const int NONE = 3;
    public const int RETRY_DOWNLOAD_STATE = 4;
    
    /// <summary>
    /// Indexed [role][character]. It is rebuilt, and so reset, in LoadSingleCharDB and again in
    /// LoadCharDB.
    /// </summary>
    public int[][] characterDownloadState;

    /// <summary>
    /// Integer values match role indexes in characterRoles; NONE is -1 and so never a valid index.
    /// </summary>
    public enum Roles {AGENT = 0, COP = 1, ROUGE = 2, NONE = -1};

    /// <summary>
    /// Selects which stat of the current character GetStatValue returns.
    /// </summary>
    public enum Stats { GUN_POWER = 0, GUN_RANGE = 1, GUN_ZOOM = 2, GUN_STABILITY = 3, GUN_CLIPSIZE = 4,GUN_MELEE_POWER=5 };
    
    
    /*roles agent, cop , rouge*/
    protected int noOfRoles;
    protected int noOfSubRoles;
	/// <summary>
	/// Same [role][character] shape as characterDownloadState; initCharDownloadedList builds it
	/// with every slot null.
	/// </summary>
	public GameObject[][] characterDownloadedList;

	/// <summary>
	/// Raised at the end of downloadCharacter with the role and character just loaded, when a
	/// handler is attached.
	/// </summary>
	public delegate void CharDownloadEventDelegate(int role, int subRole);
	public static CharDownloadEventDelegate charDownloadEventReceiver;

	public delegate void CharDBCallCompleteDelegate();
	public static CharDBCallCompleteDelegate CharDBCallCompleteEventReceiver;

	/// <summary>
	/// Invoked by the first run of WaitForManifest, before its five-second pause.
	/// </summary>
	public delegate void CharDBCallDelegate();
	public static CharDBCallDelegate CharDBCallEventReceiver;

	/// <summary>
	/// Number of frames LoadCharDB polls for the charinfodb bundle before it stops waiting and
	/// keeps the current database.
	/// </summary>
	int maxCharDBWait=100;
	/// <summary>
	/// Set after the first WaitForManifest run, so later runs skip the event and the pause.
	/// </summary>
	bool oneTimeWaitForManifest=false;

    
    public int mCurrentRoleSelectedTemp;

	/// <summary>
	/// Coroutine. Its first run raises CharDBCallEventReceiver, waits five seconds of scaled time,
	/// then starts LoadCharDB on the singleton; every later run starts LoadCharDB at once.
	/// </summary>
	public IEnumerator WaitForManifest()
	{
		if(!oneTimeWaitForManifest){
		CharDBCallEventReceiver();
		yield return new WaitForSeconds(5);
		oneTimeWaitForManifest = true;
		}
		StartCoroutine(Instance.LoadCharDB());
	}
	/// <summary>
	/// Becomes true once the bundled database has replaced the placeholder, so later LoadCharDB
	/// runs do not load and swap it again.
	/// </summary>
	public bool ischarDBDownloaded=false;
	/// <summary>
	/// Coroutine that loads the charinfodb bundle when MissionDBManager reports the manifest
	/// loaded, swaps it into charDBRef, then rebuilds the arrays and syncs with SaveDBManager. When
	/// the manifest is not loaded, or the wait times out, it keeps whatever charDBRef already holds
	/// but still rebuilds the arrays.
	/// </summary>
	public IEnumerator LoadCharDB () {

		if(MissionDBManager.isManifestLoaded)
			BundleManager.Instance.DownloadAndLoadBundle(charInfoDbAssetBundleName, ThreadPriority.Normal,true);
		
		int waitForCharDB=0;
		bool skipCharDB = false;
		if(MissionDBManager.isManifestLoaded){
			
			// The counter rises by one per frame. On the 101st check with the bundle still not
			// loaded, it passes maxCharDBWait of 100, skipCharDB is set and the loop ends.
			while (!BundleManager.Instance.IsBundleLoaded(charInfoDbAssetBundleName,true))
			{
				waitForCharDB++;
				if(waitForCharDB>maxCharDBWait){
					waitForCharDB = 0;
					skipCharDB = true;
					break;
			}
            
				yield return null;
			}
		}
		// The swap needs all three: a loaded manifest, a bundle that loaded in time, and no
		// earlier swap.
		if(MissionDBManager.isManifestLoaded && !skipCharDB && !ischarDBDownloaded){
			BundleAssetLoadProcess proc=null;
			proc = BundleManager.Instance.GetLoadAssetProcess(charInfoDbAssetBundleName, null, null);
			proc.Start();
			while (!proc.IsDone) {
				yield return null;
			}
			
		
			// The placeholder copy is destroyed before charDBRef is pointed at the loaded object,
			// so the placeholder does not stay in the scene.
			Destroy(charDBRef);
			charDBRef = proc.GetGameObjectFromAsset();
			ischarDBDownloaded = true;
		}
		skipCharDB = false;
		// Sizes are read again because the new database may hold different role and character
		// counts from the placeholder.
		noOfRoles = getNoOfRoles ();
		initCharDownloadedList ();
		characterDownloadState = new int[noOfRoles][];
		for (int i = 0; i < noOfRoles; i++) {
			characterDownloadState [i] = new int[getNoOfSubRoles (i)];
		}

		Debug.Log (" charDB downloaded ");
		// SaveDBManager first gets the role count and is then asked to apply its saved data to the
		// database.
		SaveDBManager.Instance.initCharDataSaving (noOfRoles);

		SaveDBManager.Instance.updateCharDBFromSaveDB ();
	}
    
	/// <summary>
	/// Copies the six stats and the availability of each character from SaveDBManager, walking
	/// every role and each role's characters. noOfRoles must already be set by LoadSingleCharDB or
	/// LoadCharDB.
	/// </summary>
	public void initialiseCharDBData () {
		for (int i = 0; i < noOfRoles; i++) {
			for (int j = 0; j < getNoOfSubRoles (i); j++) {
				setPlayerStats (i, j);
				setPlayerAvailability (i, j);
			}
		}
	}
    
	/// <summary>
	/// Overwrites, rather than adds to, the six stats of one character with the saved values.
	/// </summary>
	public void setPlayerStats (int role, int character) {

		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunPower = SaveDBManager.Instance.getGunPowerFromSaveDB (role, character);
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunRange = SaveDBManager.Instance.getGunRangeFromSaveDB (role, character);;
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunStability = SaveDBManager.Instance.getGunStabilityFromSaveDB (role, character);
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunZoom = SaveDBManager.Instance.getGunZoomFromSaveDB (role, character);
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunMeleePower = SaveDBManager.Instance.getMeleePowerFromSaveDB (role, character);
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunClipSize = SaveDBManager.Instance.getClipSizeFromSaveDB (role, character);
	}
    
	public void setPlayerAvailability (int role, int character) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].availabilityState1 = SaveDBManager.Instance.getCharAvailabilityfromSaveDB (role, character);
	}
		
			
	/// <summary>
	/// Counts roles in the live database. This getter and every getter below look the component up
	/// on charDBRef at each call, and an index outside a list throws ArgumentOutOfRangeException.
	/// </summary>
	public int getNoOfRoles () {
		int roles = charDBRef.GetComponent<CharDBInfo> ().characterRoles.Count;
		return roles;
	}
    
	public int getNoOfSubRoles (int role) {
		int subroles = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList.Count;
		return subroles;
		
	}
    
	public string getRoleName (int role) {
		string roleName = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].roleName;
		return roleName;
	}
    
	public string getRoleInfo (int role) {
		string roleInfo = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].roleInfo;
		return roleInfo;
	}
    
	public GameObject getRoleImage (int role) {
		GameObject image = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].charImage;
		return image;
	}
    
	public int getNoOfWeaponsForRole (int role) {
		int size = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].weaponList.Count;
		return size;
	}
    
	public GameObject getWeaponForRole (int role, int weapon) {
		return charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].weaponList [weapon];
	}
		
	public string getCharacterOtherInfo (int role, int character) {
		string info = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].otherInfo;
		return info;
	}
    
	public string getCharacterName (int role, int character) {
		string charName = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].characterName;
		return charName;
	}
    
	/// <summary>
	/// Prices before unlock; getCharCostAfterUnlock and getPremiumCharCostAfterUnlock read separate
	/// fields.
	/// </summary>
	public int getCharCost (int role, int character) {
		int charCost = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].characterPriceInCoins;
		return charCost;
	}
    
	public int getPremiumCharCost (int role, int character) {
		int charCost = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].premiumcharacterPrice;
		return charCost;
	}
    
	public string getCharAssetBundleName (int role, int character) {
		string charBundle = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].assetBundle;
		return charBundle;
	}
	public int getCharUnlockingChapter(int role, int character){
		int charchapter = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].charUnlockChapter;
		return charchapter;
	}
	public int getCharCostAfterUnlock (int role, int character) {
		int charCost = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].characterPriceInCoinsAfterUnlock;
		return charCost;
	}
    
	public int getPremiumCharCostAfterUnlock (int role, int character) {
		int charCost = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].premiumcharacterPriceAfterUnlock;
		return charCost;
	}
		
	/// <summary>
	/// Current stat values. The setGun methods add to them and the initGun methods replace them,
	/// while the getGun...Max methods read separate max fields.
	/// </summary>
	public float getGunPower (int role, int character) {
		float gunPower = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunPower;
		return gunPower;
	}
    
	public float getGunRange (int role, int character) {
		float gunRange = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunRange;
		return gunRange;
	}
    
	public float getGunZoom (int role, int character) {
		float gunZoom = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunZoom;
		return gunZoom;
	}
    
	public float getGunStability (int role, int character) {
		float gunStability = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunStability;
		return gunStability;
	}

	public float getGunClipSize (int role, int character) {
		float gunClipSize = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunClipSize;
		return gunClipSize;
	}

	public float getGunMeleePower (int role, int character) {
		float gunMeleePower = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunMeleePower;
		return gunMeleePower;
	}

	public float getGunPowerMax (int role, int character) {
		float gunPower = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunPower;
		return gunPower;
	}
    
	public float getGunRangeMax (int role, int character) {
		float gunRange = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunRange;
		return gunRange;
	}
    
	public float getGunZoomMax (int role, int character) {
		float gunZoom = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunZoom;
		return gunZoom;
	}
    
	public float getGunStabilityMax (int role, int character) {
		float gunStability = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunStability;
		return gunStability;
	}
    
	public float getGunClipSizeMax (int role, int character) {
		float gunClipSize = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunClipSize;
		return gunClipSize;
	}
    
	public float getGunMeleePowerMax (int role, int character) {
		float gunMeleePower = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].maxGunMeleePower;
		return gunMeleePower;
	}
    
	public int getCharAvailabilityState (int role, int character) {
		int availability = charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].availabilityState1;
		return availability;
	}
		
	/// <summary>
	/// Changes availability in memory, then has SaveDBManager store that character's availability.
	/// </summary>
	public void setCharAvailabilityState (int role, int character, int availabilityState) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].availabilityState1 = availabilityState;
		SaveDBManager.Instance.updateCharAvailabilityInSaveDB (role, character);
	}
		
	/// <summary>
	/// Adds value to the stat: gunPower 10 with value 2.5 becomes 12.5. The other setGun methods
	/// below add in the same way.
	/// </summary>
	public void setGunPower (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunPower += value;
	}
    
	public void setGunRange (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunRange += value;
	}
    
	public void setGunZoom (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunZoom += value;
	}
    
	public void setGunStability (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunStability += value;
	}
    
	public void setGunClipSize (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunClipSize += value;
	}
    
	public void setGunMeleePower (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunMeleePower += value;
		}
		
	/// <summary>
	/// Assigns the stat outright, as CharUpgradeManager does when it restores saved upgraded
	/// values.
	/// </summary>
	public void initGunPower (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunPower = value;
	}
    
	public void initGunRange (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunRange = value;
	}
    
	public void initGunZoom (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunZoom = value;
	}
    
	public void initGunStability (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunStability = value;
	}
    
	public void initGunClipSize (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunClipSize = value;
	}
    
	public void initGunMeleePower (int role, int character, float value) {
		charDBRef.GetComponent<CharDBInfo> ().characterRoles [role].characterList [character].gunMeleePower = value;
		}

	#region PostPowerpack ads for Char DB
		
	/// <summary>
	/// The local noOfRoles hides the field of the same name, so the field is not changed here.
	/// </summary>
	public void initCharDownloadedList () {
		int noOfRoles = getNoOfRoles ();
		characterDownloadedList = new GameObject[noOfRoles][];
		for (int i = 0; i < getNoOfRoles (); i++) {
			int noOfSubRoles = getNoOfSubRoles (i);
			characterDownloadedList [i] = new GameObject[noOfSubRoles];
		}
	}
    
	/// <summary>
	/// Coroutine that clears GameHeroManager's current character, marks the slot as downloading,
	/// loads the character's bundle and its asset, then passes the load process to GameHeroManager
	/// and notifies listeners.
	/// </summary>
	public IEnumerator downloadCharacter (int role, int subrole) {

        GameHeroManager.Instance.clearCurrentChar();
		
		characterDownloadState [role] [subrole] = DOWNLOADING_STATE;
		string assetBundleName = getCharAssetBundleName (role, subrole);
		BundleManager.Instance.DownloadAndLoadBundle(assetBundleName, ThreadPriority.Normal,true);

		

		// Waits frame by frame with no limit, unlike the capped wait in LoadCharDB.
		while (!BundleManager.Instance.IsBundleLoaded(assetBundleName,true))
		{
			yield return null;
		}
		
		BundleAssetLoadProcess proc = BundleManager.Instance.GetLoadAssetProcess(assetBundleName, null, null);
		proc.Start();
		
		while (!proc.IsDone) {
			yield return null;
		}
		
		// GameHeroManager receives the finished process together with the role and character it
		// belongs to.
		GameHeroManager.Instance.initGameHeroManager (proc, role, subrole);
		if (charDownloadEventReceiver != null)
			charDownloadEventReceiver (role, subrole);
	}
	/// <summary>
	/// Reports whether BundleManager has the named bundle loaded; any exception from the check
	/// becomes false.
	/// </summary>
	public bool isCharacterDownloaded(string assetBundleName){
		try{
			if(!BundleManager.Instance.IsBundleLoaded(assetBundleName,true))
				return false;
			else
				return true;
		}catch{
			return false;
		}
			
	}
	public void updateCharacterlist (int role, int subrole) {
	}
		
	/// <summary>
	/// True for four (role, character) pairs of the singleton, using the enum integers: (0,0),
	/// (0,1), (1,0) and (2,0). For example, role 1 with character 1 returns false.
	/// </summary>
	public bool isFirstChar(){
		if ((Instance.currentRole == (int)CharDBManager.Roles.AGENT && Instance.currentSubRole == (int)Roles.AGENT) 
			|| (Instance.currentRole == (int)CharDBManager.Roles.AGENT && Instance.currentSubRole == (int)Roles.COP) 
			|| (Instance.currentRole == (int)CharDBManager.Roles.COP && Instance.currentSubRole == (int)Roles.AGENT) 
			|| (Instance.currentRole == (int)CharDBManager.Roles.ROUGE && Instance.currentSubRole == (int)Roles.AGENT)) {
			return true;
		} else {
			return false;
		}
	}
    
	/// <summary>
	/// Writes to the singleton's fields even when called on another instance.
	/// </summary>
	public void setCharRoles (int role, int subrole) {
		
		Instance.currentRole = role;
		Instance.currentSubRole = subrole;
	}

	int selectedCharRole;
	int selectedCharSubRole;

	public int SelectedCharRole
	{
		get
		{
			return selectedCharRole;
		}
		set
		{
			selectedCharRole = value;	
		}
	}


	public int SelectedCharSubRole
	{
		get
		{
			return selectedCharSubRole;
		}
		set
		{
			selectedCharSubRole = value;	
		}
	}

	/// <summary>
	/// Static, so it is shared by all instances rather than tied to the singleton.
	/// </summary>
	public static bool isNewCharFlow;
	int newCharRole;
	public int NewCharRole
	{
		get
		{
			return newCharRole;
		}
		set
		{
			newCharRole = value;	
		}
	}
	int newCharSubRole;
	public int NewCharSubRole
	{
		get
		{
			return newCharSubRole;
		}
		set
		{
			newCharSubRole = value;	
		}
	}


	/// <summary>
	/// Reads one stat of the singleton's current role and character; a Stats value outside the six
	/// cases returns 0.
	/// </summary>
	public float GetStatValue(Stats statsType_)
	{
		float value = 0;
		switch(statsType_)
		{
		case Stats.GUN_POWER:
			value = Instance.getGunPower(Instance.currentRole, Instance.currentSubRole);
			break;
		case Stats.GUN_RANGE:
			value = Instance.getGunRange(Instance.currentRole, Instance.currentSubRole);
			break;
		case Stats.GUN_ZOOM:
			value = Instance.getGunZoom(Instance.currentRole, Instance.currentSubRole);
			break;
		case Stats.GUN_STABILITY:
			value = Instance.getGunStability(Instance.currentRole, Instance.currentSubRole);
			break;
		case Stats.GUN_CLIPSIZE:
			value = Instance.getGunClipSize(Instance.currentRole, Instance.currentSubRole);
			break;
		case Stats.GUN_MELEE_POWER:
			value = Instance.getGunMeleePower(Instance.currentRole, Instance.currentSubRole);
			break;
		}
		return value;
	}
	#endregion
	#endregion
}
