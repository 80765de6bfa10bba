/*
 * Serves as the lookup and download hub for chapter data. Each getter walks
 * allChaptersRef[chapter] to its ChapterDBInfo component, then into mission types and missions,
 * with langId picking the localized string. Chapters 0 and 1 come from inspector references
 * through loadSingleChapter, and chapters from 2 upward are fetched as asset bundles by
 * loadAllChapterDbs. Once all those chapter objects are in, a chained download starts at
 * chaptersDownloaded. It loads the chapter's environment bundle, then its mission bundles (one at
 * a time within a type, in parallel across types), then moves to the next chapter. Player progress
 * lives in chaptersPlayed and is mirrored to SaveDBManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NorraLio.AssetBundles;
using NorraLio.Processes;
using NorraLio;

/// <summary>
/// Must be present in a scene so Instance can find it; its Unity lifecycle methods are empty, so
/// all work starts from outside calls.
/// </summary>
public class ChapterDBManager : MonoBehaviour {
	
	/// <summary>
	/// currentChapter, currentMissionIndex and currentMission select the mission that LoadGame
	/// queues and that the FTUE checks compare against.
	/// </summary>
	public int currentChapter;
	public int currentMissionIndex;
	public int currentMission;
	public int chaptersUnlocked;
	public int lastPlayedChapter;
	/// <summary>
	/// Index into every Loc_ list of a mission; a value past a list's end throws
	/// ArgumentOutOfRangeException in the localized getters.
	/// </summary>
	public int langId;
	/// <summary>
	/// Indexed as [chapter].missionsTypesPlayed[missionIndex], the same indices the chapter data
	/// uses.
	/// </summary>
	public List<ChaptersUnlockedStructrue> chaptersPlayed;
	private static ChapterDBManager sInstance;
	public GameObject firstChapterDB;
	public GameObject secondChapterDB;
	/// <summary>
	/// The chapter number is the array index; slots 0 and 1 are set by loadSingleChapter and later
	/// slots by checkBundleDownload.
	/// </summary>
	public GameObject[] allChaptersRef;
	/// <summary>
	/// Read by chapter number in loadAllChapterDbs and checkBundleDownload, so names must be
	/// appended in chapter order. The list must also hold entries for chapters 0 and 1, even though
	/// those are never fetched here.
	/// </summary>
	private List<string> chapterAssetBundleName = new List<string>();
	private AssetType downloadSceneType = AssetType.ENVIRONMENT_SCENE;
	// Is Mission play from Mission Selection Scene.
	private bool mIsFromMissionSelction;
	// This variable determins if we are playing target practice mission or not.
	// mIsTargetPracticePlay = true, we are playing target practice mission.
	// mIsTargetPracticePlay = false, we are playing other mission than tagret practice.
	private bool mIsTargetPracticePlay;
	/// <summary>
	/// mPreviousRole and mPreviousSubRole only hold what is set through PreviousRole and
	/// PreviousSubRole.
	/// </summary>
	private int mPreviousRole;
	private int mPreviousSubRole;
	/// <summary>
	/// The three previous-played values start at -1 and are only read and written through their
	/// properties.
	/// </summary>
	private int mPreviousPlayedChapter = -1;
	private int mPreviousPlayedMissionType = -1;
	private int mPreviousPlayedMissionNo = -1;
	private int mChapterLoseCount;
	
	private bool unlockLevelsCheat;
	//for Chapter DB manager
	private bool callOnceAfterscenesDownloaded;
	/// <summary>
	/// Counts chapter objects fetched by checkBundleDownload; it is reset to 0 once every chapter
	/// from 2 upward has arrived.
	/// </summary>
	private int chapterInfoObjsDownloaded;
	
	/// <summary>
	/// One entry per chapter, holding a mission number within that chapter's DAILY type; chapters
	/// without a DAILY type keep 0.
	/// </summary>
	public int[] dailyMissionIndex;		// a random daily mission is picked for each chapter.
	
	/// <summary>
	/// Invoked once per chapter with its number when its environment bundle is loaded, just before
	/// its mission bundles are requested.
	/// </summary>
	public static SceneDownloadEventDelegate SceneDownloadEventReceiver;
	
	public enum MissionType { AGENT, BOSS, ROUGUE, COP, DAILY }
	
	public enum AssetType { CHAPTER_INFO_DB, ENVIRONMENT_SCENE, MISSION_SCENE, MELEE_SCENE }
	
	public delegate void SceneDownloadEventDelegate(int chapterNo);
	
	//for battle mode loading parallely.
	private int noOfMissionsDownloaded;
	/// <summary>
	/// The chapter whose scenes are downloading now. It starts at 2 because chapters 0 and 1 do not
	/// go through the bundle chain, and it is only ever incremented.
	/// </summary>
	private int chaptersDownloaded = 2;
	/// <summary>
	/// Per mission type, the count of bundles finished for the chapter in chaptersDownloaded;
	/// reallocated for each chapter.
	/// </summary>
	private int[] missionDownloadCount;
	private Dictionary<MissionType, int> missionDict = new Dictionary<MissionType, int>();
	/// <summary>
	/// Maps a chapter number to a map from mission type to mission-type index. The type parameter
	/// named MissionType shadows the enum, but it is only used with the enum here.
	/// </summary>
	public class DictionaryCollection<MissionType>: Dictionary<int, Dictionary<MissionType, int>> 
	{
	      /// <summary>
	      /// Creates the inner dictionary on first use of a chapter; the inner Add throws if the
	      /// same key is added twice for that chapter.
	      /// </summary>
	      public void Add(int dictionaryKey, MissionType key, int value) 
	      {
		        if (!ContainsKey(dictionaryKey))
		        {
		            Add(dictionaryKey, new Dictionary<MissionType, int>());
		        }
		        this[dictionaryKey].Add(key, value);
		}
		/// <summary>
		/// Throws KeyNotFoundException if the chapter or the type has not been added.
		/// </summary>
		public int Get(int dictionaryKey, MissionType key)
		{
		   return this[dictionaryKey][key];
		}
	}
	DictionaryCollection<MissionType> missionDicCollection = new DictionaryCollection<MissionType>();
	
	
	/// <summary>
	/// Looks the component up among active objects on first use and caches it. It returns null
	/// while none exists, so callers that dereference it need one present.
	/// </summary>
	public static ChapterDBManager Instance {
		
			get { 

				if(sInstance == null) {
						sInstance = FindObjectOfType(typeof(ChapterDBManager)) as ChapterDBManager;				
				 } 
				return sInstance; 
		}		
	}
	
	public bool IsFromMissionSelction {
		get {
			return mIsFromMissionSelction;
		}
		set {
			mIsFromMissionSelction = value;
		}
	}
	public bool IsTargetPracticePlay {
		get {
			return mIsTargetPracticePlay;
		}
		set {
			mIsTargetPracticePlay = value;
		}
	}
	public int PreviousRole {
		get {
			return mPreviousRole;
		}
		set {
			mPreviousRole = value;
		}
	}
	public int PreviousSubRole {
		get {
			return mPreviousSubRole;
		}
		set {
			mPreviousSubRole = value;
		}
	}
	public int ChapterLoseCount {
		get {
			return mChapterLoseCount;
		}
		set {
			mChapterLoseCount = value;
		}
	}
	public int PreviousPlayedChapter {
		get {
			return mPreviousPlayedChapter;
		}
		set {
			mPreviousPlayedChapter = value;
		}
	}
	public int PreviousPlayedMissionType {
		get {
			return mPreviousPlayedMissionType;
		}
		set {
			mPreviousPlayedMissionType = value;
		}
	}
	public int PreviousPlayedMissionNo {
		get {
			return mPreviousPlayedMissionNo;
		}
		set {
			mPreviousPlayedMissionNo = value;
		}
	}
	/// <summary>
	/// This getter and those below follow the same path. They throw on any index out of range, and
	/// throw NullReferenceException if the chapter object has no ChapterDBInfo.
	/// </summary>
	public int getNoOfMissionTypesinChapter(int chapterNo)
	{
		int noMissions = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes.Count;
		return noMissions;
	}
	
	public string getMissionTypeNameInChapter(int chapterNo,int missionIndex)
	{
		string missionName = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].name;
		return missionName;
	}
	public string getMissionNameInChapter(int chapterNo,int missionIndex, int missionNo)
	{
		string missionName = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].name;
		return missionName;
	}
	
	public int getNoofMissionsInAMissionType(int chapterNo,int missionIndex)
	{
		int noMissions = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions.Count;
		return noMissions;
	}
	public MissionType getMissionNameInAMissionCategory(int chapterNo,int missionIndex)
	{
		MissionType missionName = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missionName;
		return missionName;
	}
	public string getMissionTitleInChapter(int chapterNo,int missionIndex, int missionNo)
	{
		// Loc_title is indexed by langId; the same pattern serves objective, description, win,
		// lost, target and lost-tip text.
		string missionTitle = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_title[langId];
		return missionTitle;
	}
	public string getMissionObjectiveInChapter(int chapterNo, int missionIndex, int missionNo)
	{
		string missionObjective = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_objective[langId];
		return missionObjective;
	}
	public string getMissionDescInChapter(int chapterNo,int missionIndex, int missionNo)
	{
		string missionDesc = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_description[langId];
		return missionDesc;
	}
	public string getMissionAssetBundleNameInChapter(int chapterNo,int missionIndex, int missionNo)
	{
		string missionBundlename = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].missionSceneAssetBundleName;
		return missionBundlename;
	}
	public string getEnvironmentAssetBundleNameInChapter(int chapterNo)
	{
		string envBundlename = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().environmentSceneAssetBundleName;
		return envBundlename;
	}
	/// <summary>
	/// Returns the first mission type whose name matches; when none matches it returns 0, which
	/// looks the same as a match on the first type.
	/// </summary>
	public int GetNameIndexByMissionTypeName(string missionTypeName_, int chapterNo)
	{
		for(int i = 0; i < allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes.Count; i++)
		{
			if(allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[i].name == missionTypeName_)
			{
				return i;
			}
		}
		return 0;
	}
	public int getMissionEnergy(int chapterNo,int missionIndex, int missionNo) // get the mission energy
	{
		// CostInEnergy is stored as text, so int.Parse throws FormatException when it is not a
		// whole number; getMissionCoin does the same with CompletionRewards.
		int energy = int.Parse(allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].CostInEnergy);
		return energy;
	}
	public int getMissionCoin(int chapterNo,int missionIndex, int missionNo) 
	{
		int rewards = int.Parse(allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].CompletionRewards);
		return rewards;
	}
	public int getMissionXP(int chapterNo,int missionIndex, int missionNo)
	{
		int rewards = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].CompletionRewardsInXP;
		return rewards;
	}
	public int getLastMissionPlayed(int chapter, int missionIndex) 
	{
		int lastPlayedMission = chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].lastMissionPlayed;
		return lastPlayedMission;
	}
	public int getMaxMissionPlayed(int chapter, int missionIndex) 
	{
		int maxMissionPlayed = chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].maxMissionsPlayed;
		return maxMissionPlayed;
	}
	public void updateMaxMissionPlayed(int chapter, int missionIndex) 
	{
		// Overwrites the in-memory value with what SaveDBManager holds for that chapter and type.
		chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].maxMissionsPlayed = SaveDBManager.Instance.getMaxMissionPlayedFromSaveDB (chapter, missionIndex); //get it from db. mainly for windows platform bug
	}
	public int noOfRecommendationsPerMission(int chapterNo,int missionIndex, int missionNo)
	{
		int noOfRecommendations = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].recommendations.Count;
		return noOfRecommendations;
	}
	
	/// <summary>
	/// Casts the stat enum to its underlying int.
	/// </summary>
	public int getRecommendationElement(int chapterNo,int missionIndex, int missionNo, int recommendationNo)
	{
		int recommendationElement = (int) allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].recommendations[recommendationNo].conditionElement;
		return recommendationElement;
	}
	
	public float getRecommendationElementValue(int chapterNo,int missionIndex, int missionNo, int recommendationNo)
	{
		float recommendationElementValue = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].recommendations[recommendationNo].conditionValue;
		return recommendationElementValue;
	}
	public bool isMissionBlocked(int chapterNo,int missionIndex, int missionNo, int recommendationNo)
	{
		bool isMissionBlocked = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].recommendations[recommendationNo].blockMission;
		return isMissionBlocked;
	}
	public string getMissionWinText(int chapterNo,int missionIndex, int missionNo)
	{
		string winText = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_missionWinText[langId];
		return winText;
	}
	public string getMissionLostText(int chapterNo,int missionIndex, int missionNo)
	{
		string lostText = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_missionLostText[langId];
		return lostText;
	}
	public string getTargetText(int chapterNo,int missionIndex, int missionNo)
	{
		string targetText = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_missionTargetText[langId];
		return targetText;
	}
	public int getNoOfLostTips(int chapterNo,int missionIndex, int missionNo)
	{
		// Counts tips for the current language only, through Loc_lostTips[langId].
		int noOfLostTips = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_lostTips[langId].lostText.Count;
		return noOfLostTips;
	}
	
	public string getMissionLostTip(int chapterNo,int missionIndex, int missionNo, int tipNo)
	{
		string lostTip = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].Loc_lostTips[langId].lostText[tipNo];
		return lostTip;
	}
	public int getMaxMissionsPerMissionTypeInChapter(int chapterNo, int missionIndex)
	{
		int missionsMax = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions.Count;
		return missionsMax;
	}
	/// <summary>
	/// maxMissionsPlayed stops at the last valid mission number: with 5 missions it goes 0, 1, 2,
	/// 3, 4 and stays at 4. The value is saved on every call, even when it did not change.
	/// </summary>
	public void incrementMissions(int chapter, int missionIndex) 
	{
		int maxMissions = getMaxMissionsPerMissionTypeInChapter(chapter, missionIndex);
		if(chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].maxMissionsPlayed < maxMissions - 1)
		{
			chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].maxMissionsPlayed++;
		}
		SaveDBManager.Instance.updateLastPlayedChapterMissionsPlayed(chapter, missionIndex, chaptersPlayed[chapter].missionsTypesPlayed[missionIndex].maxMissionsPlayed);
	}
	
	public void incrementChapters()
	{
		int noOfChapters = MissionDBManager.Instance.getNoOfChapters();
		// Caps at the last chapter index: with 6 chapters, chaptersUnlocked stops at 5. The save
		// call runs either way.
		if(chaptersUnlocked < noOfChapters - 1)
		{
			chaptersUnlocked++;
		}
		SaveDBManager.Instance.updateChaptersUnlockedInSaveDB();
	}
	public CharDBManager.Roles getCharCondition(int chapterNo,int missionIndex, int missionNo) {		
		CharDBManager.Roles charCondition = allChaptersRef[chapterNo].GetComponent<ChapterDBInfo>().MissionTypes[missionIndex].missions[missionNo].charCondition;
		return charCondition;
	}
	
	void Awake() {
	}
	
	void Start() {
	}
	
	void Update() {
	}
	/*
	 * Adding Norralio code to make the code platform based.
	 */	
	
	public void setChapterDBAssetBundleNames(string assetBundleName) 
	{
		chapterAssetBundleName.Add(assetBundleName);
	}
	
	/// <summary>
	/// Fixes the array to the two inspector chapters and rolls their daily missions; getters on
	/// chapters 0 or 1 rely on this having run.
	/// </summary>
	public void loadSingleChapter()
	{
		int size = 2;
		allChaptersRef = new GameObject[size];
		allChaptersRef[0] = firstChapterDB;
		allChaptersRef[1] = secondChapterDB;
		loadDailyMissionIndexForFirstChapter();
	}
	/// <summary>
	/// Acts only when unlockLevelsCheat is set. It then writes the last mission number of each of
	/// four types straight into the save data, so the chapter needs at least four mission types.
	/// </summary>
	public void UnlockLevels(int chapter)
	{
		if(unlockLevelsCheat)
		{
			int noOfMissionTypes = 4; 
			for(int j = 0; j < noOfMissionTypes; j++)
			{
					SaveDBManager.Instance.saveDBRef.lastChapterPlayed[chapter].missionsTypesPlayed[j].maxMissionsPlayed = Instance.getNoofMissionsInAMissionType(chapter,j) - 1;
			}
		}
	}
	
	/// <summary>
	/// Starts a fetch and a waiting coroutine for each chapter from 2 up to getNoOfChapters()-1;
	/// these may complete in any order.
	/// </summary>
	public void loadAllChapterDbs()
	{
		for(int i = 2; i < MissionDBManager.Instance.getNoOfChapters();i++)
		{
			BundleManager.Instance.DownloadAndLoadBundle(chapterAssetBundleName[i], ThreadPriority.Normal, true);
			StartCoroutine(checkBundleDownload(i));
		}
	}
	
	/// <summary>
	/// Builds a fresh map for the chapter and stores it. missionDict.Add throws if two types share
	/// an enum value. Calling this again for a chapter already stored also throws, because
	/// AddMissionTypestoDict uses the plain two-argument Dictionary.Add.
	/// </summary>
	public void populateMissionIndexes(int chapter)
	{
		missionDict = new Dictionary<MissionType, int>();
		for(int i = 0; i < getNoOfMissionTypesinChapter(chapter); i++)
		{
			missionDict.Add(getMissionNameInAMissionCategory(chapter,i), i);
		}
		AddMissionTypestoDict(chapter);
	}
	public void AddMissionTypestoDict(int chapter)
	{
		// This two-argument call binds to Dictionary.Add, not the three-argument helper, so the
		// map is stored as-is under the chapter key.
		missionDicCollection.Add(chapter,missionDict);
	}
	/// <summary>
	/// Only valid after populateMissionIndexes has run for the chapter.
	/// </summary>
	public int getMissionIndexFromDict(int chapter, MissionType missionType)
	{
		return missionDicCollection.Get(chapter, missionType);
	}
	
	/// <summary>
	/// Waits for the bundle, then loads its asset and keeps the resulting object in
	/// allChaptersRef[i]. The chapter that arrives last, when the count reaches
	/// getNoOfChapters()-2, rolls daily missions for all chapters and starts the scene chain at
	/// chaptersDownloaded. Rolling waits until then because loadDailyMissionIndex reads every
	/// chapter.
	/// </summary>
	private IEnumerator checkBundleDownload(int i)
	{
		while(!BundleManager.Instance.IsBundleLoaded(chapterAssetBundleName[i], true))
		{
				yield return null;
		}
		BundleAssetLoadProcess proc = BundleManager.Instance.GetLoadAssetProcess(chapterAssetBundleName[i], null, null);
		proc.Start();
		while(!proc.IsDone)
		 {			
			yield return null;
		}
		chapterInfoObjsDownloaded++;
		allChaptersRef[i] = proc.GetGameObjectFromAsset();
		UnlockLevels(i);
		if(chapterInfoObjsDownloaded == MissionDBManager.Instance.getNoOfChapters()-2)
		{
			loadDailyMissionIndex(); // for each chapter a random daily mission is picked.
			chapterInfoObjsDownloaded = 0;
			startChapterSceneDownload(chaptersDownloaded);
		}
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so with 4 daily missions the pick is 0 to
	/// 3. The array is replaced, so the picks made by loadDailyMissionIndexForFirstChapter are
	/// rolled again here.
	/// </summary>
	public void loadDailyMissionIndex()
	{
		dailyMissionIndex = new int[MissionDBManager.Instance.getNoOfChapters()];
		for(int i = 0; i < MissionDBManager.Instance.getNoOfChapters(); i++)
		{
			for(int j = 0; j < getNoOfMissionTypesinChapter(i); j++)
			{
				if(getMissionNameInAMissionCategory(i,j) == MissionType.DAILY)
				{	
					dailyMissionIndex[i] = UnityEngine.Random.Range(0,getNoofMissionsInAMissionType(i,j));
					break;
				}
			}
		}
	}
	/// <summary>
	/// The same roll, limited to chapters 0 and 1, which are all that loadSingleChapter makes
	/// available.
	/// </summary>
	public void loadDailyMissionIndexForFirstChapter()
	{
		dailyMissionIndex = new int[1+1];
		for(int i = 0; i <= 1; i++)
		{
			for(int j = 0; j < getNoOfMissionTypesinChapter(i); j++)
			{
				if(getMissionNameInAMissionCategory(i,j) == MissionType.DAILY)
				{	
					dailyMissionIndex[i] = UnityEngine.Random.Range(0,getNoofMissionsInAMissionType(i,j));
					break;
				}
			}
		}
	}
	
	public bool checkifScenesDownloaded(int chapterNo)
	{
		string envBundleName = getEnvironmentAssetBundleNameInChapter(chapterNo);
		if(BundleManager.Instance.IsBundleLoaded(envBundleName, true))
		{	
		}
		return false;
	}
	
	/// <summary>
	/// Records the scene type and requests the chapter's environment bundle;
	/// checkSceneBundleDownload continues once it is loaded.
	/// </summary>
	public void loadEnvironmentScene(int chapterNo)
	{
		downloadSceneType = AssetType.ENVIRONMENT_SCENE;
		string envBundleName = getEnvironmentAssetBundleNameInChapter(chapterNo);
		BundleManager.Instance.DownloadAndLoadBundle(envBundleName, ThreadPriority.Normal, true);
		StartCoroutine (checkSceneBundleDownload(chapterNo, envBundleName, downloadSceneType));
	}
	private IEnumerator checkSceneBundleDownload(int chapterNo, string assetBundleName, AssetType whichScene)
	{
         while(!BundleManager.Instance.IsBundleLoaded(assetBundleName, true))
         {
                 yield return null;
         }
		// callOnceAfterscenesDownloaded makes the event and the mission downloads start once per
		// chapter.
		if(isReadyToDownloadMissions(chapterNo) && !callOnceAfterscenesDownloaded)
		{
			callOnceAfterscenesDownloaded = true;
			if (SceneDownloadEventReceiver != null) {
				SceneDownloadEventReceiver(chapterNo);
			}
			//load mission bbundles in parallel - reduce time.
			loadAllMissionTypesInParallel(chaptersDownloaded);
		}
    }
    
    /// <summary>
    /// Chapter 0 counts as ready without any bundle check; other chapters need their environment
    /// bundle loaded.
    /// </summary>
    public bool isReadyToDownloadMissions(int chapterNo)
    {  
        string envBundleName = getEnvironmentAssetBundleNameInChapter(chapterNo);
        if(((chapterNo == 0) || BundleManager.Instance.IsBundleLoaded(envBundleName,true)))
        {
        	return true;
        }    
        return false;
    }

    public bool isReadyToDownloadNextChapter(int noOfMissionDownloaded)
    {
        
        return false;
    }
	
	public void loadMeleeScene(int chapterNo)
	{
	}
	/// <summary>
	/// Clears the once-flag before requesting, so the next chapter's environment bundle can fire
	/// the event and mission downloads again.
	/// </summary>
	public void startChapterSceneDownload(int chaptersDownloaded)
	{
		callOnceAfterscenesDownloaded = false;
		loadEnvironmentScene(chaptersDownloaded);
	}
	
	/// <summary>
	/// Counts finished bundles across calls until maxMissions is reached. It then resets the count
	/// and, while chapters remain, advances chaptersDownloaded and starts the next chapter.
	/// </summary>
	private IEnumerator checkMissionBundleDownload(int missionNo, string missionbundleName,int maxMissions, AssetType whichScene)
	{
		while(!BundleManager.Instance.IsBundleLoaded(missionbundleName, true))
		{
			yield return null;
		}
		noOfMissionsDownloaded++;
		if(noOfMissionsDownloaded >= maxMissions)
		{
			noOfMissionsDownloaded = 0;
			if(chaptersDownloaded < MissionDBManager.Instance.getNoOfChapters()-1)
			{
				chaptersDownloaded++;
				startChapterSceneDownload(chaptersDownloaded);
			}
		}
	}
	
	/// <summary>
	/// Resets the per-type counters, then starts one download per mission type at once.
	/// </summary>
	public void loadAllMissionTypesInParallel(int chapterNo)
	{
		downloadSceneType = AssetType.MISSION_SCENE;
		int noOfMissionTypes = getNoOfMissionTypesinChapter(chapterNo);
		missionDownloadCount = new int[noOfMissionTypes]; // to keep track of each category.
		for(int i = 0; i < noOfMissionTypes; i++)
		{
			loadMissionBundles(chapterNo, i);
		}	
	}
	/// <summary>
	/// Fetches the bundle at the type's current count, so each finished download requests the next
	/// mission number. A DAILY type fetches only the mission picked in dailyMissionIndex and counts
	/// as done after that one.
	/// </summary>
	public void loadMissionBundles(int chapterNo, int missionIndex)
	{
		int noOfMaxMissions = getNoofMissionsInAMissionType(chapterNo,missionIndex);
		int currentCount = missionDownloadCount[missionIndex];
		string missionAssetBundleName = getMissionAssetBundleNameInChapter(chapterNo,missionIndex,currentCount); // start with the first missionNo
		if(getMissionNameInAMissionCategory(chapterNo,missionIndex) == MissionType.DAILY)
		{
			noOfMaxMissions = 1;
			missionAssetBundleName = getMissionAssetBundleNameInChapter(chapterNo,missionIndex,Instance.dailyMissionIndex[chapterNo]);
		}
		BundleManager.Instance.DownloadAndLoadBundle(missionAssetBundleName, ThreadPriority.Normal, true);
		StartCoroutine (checkMissionBundleDownloadParallel(chapterNo, missionIndex,missionAssetBundleName,noOfMaxMissions, downloadSceneType));
	}
	
	private IEnumerator checkMissionBundleDownloadParallel(int chapterNo,int missionIndex,string missionbundleName,int maxMissions, AssetType whichScene)
	{
	         while(!BundleManager.Instance.IsBundleLoaded(missionbundleName, true))
	         {
	                 yield return null;
	         }
	         // A type below its maximum fetches its next bundle. Once a type is complete, the
	         // chapter moves on only if every type is complete, so the type that finishes last
	         // starts the next chapter.
	         missionDownloadCount[missionIndex]++;
	         if(missionDownloadCount[missionIndex] < maxMissions)
	         {
				loadMissionBundles(chapterNo, missionIndex);         	
	         }
	         else if(isReadyTostartNextChapterDownload(chapterNo) && chaptersDownloaded < MissionDBManager.Instance.getNoOfChapters()-1)
	         {
	         	chaptersDownloaded++;
	         	startChapterSceneDownload(chaptersDownloaded);
	         }
	 }
	 
	 /// <summary>
	 /// Adds count-1 for a DAILY type because only one of its bundles is fetched. Example: AGENT 5,
	 /// BOSS 3 and DAILY 4 total 12; the counts reach 5, 3 and 1, and adding 3 for DAILY gives 12,
	 /// a match.
	 /// </summary>
	 public bool isReadyTostartNextChapterDownload(int chapterNo)
	 {
	 	int noOfMissionTypes = getNoOfMissionTypesinChapter(chapterNo);
		int toatlNoOfMissions = 0;
		for(int i = 0; i < noOfMissionTypes; i++)
		{
			toatlNoOfMissions += missionDownloadCount[i];
			if(getMissionNameInAMissionCategory(chapterNo,i) == MissionType.DAILY)
				toatlNoOfMissions += getNoofMissionsInAMissionType(chapterNo, i) - 1;
		}
		if(toatlNoOfMissions == getTotalMissionsInAChapter(chapterNo))
		{
			return true;
		}
			return false;
	 }
	 public int getTotalMissionsInAChapter(int chapterNo)
	 {
	 	int noOfMissionTypes = getNoOfMissionTypesinChapter(chapterNo);
		int toatlNoOfMissions = 0;
		for(int i = 0; i < noOfMissionTypes; i++)
		{
			int noOfMissions = getNoofMissionsInAMissionType(chapterNo, i);
			toatlNoOfMissions += noOfMissions;
		}
		return toatlNoOfMissions;
	 }
	 	
	 //shows current download progress of a bundle
	public float getDownloadStatusString(string assetbundlename)
	{	
		// Returns progress as a rounded percent from 0 to 100, or -1 when no progress is reported
		// or the query throws.
		try{
			int loadedCount,totalCount;
			long totalBytes,loadedBytes;
			float progress;
			if(BundleManager.Instance.TryGetProgress(assetbundlename, out loadedCount, out totalCount, out totalBytes, out loadedBytes, out progress, true))
			{		
				return Mathf.Round(progress * 100.0f);
			}
			else
			{
				return -1.0f;
			}
		}
		catch(System.Exception)
		{
			return -1;
		}	
}
	/// <summary>
	/// Averages the progress of the chapter's data bundle and environment bundle. A bundle with no
	/// report adds 0 but still counts in the divisor; 0.5 and 1.0 give round(150/2) = 75.
	/// </summary>
	public float getCombinedDownloadProgress(int chapterNo)
	{
		List<string> assetBundleList = new List<string>();
		assetBundleList.Add(MissionDBManager.Instance.getChapterAssetBundleName(chapterNo));
		assetBundleList.Add(Instance.getEnvironmentAssetBundleNameInChapter(chapterNo));
		long totalSize = 0;
		long downloadedSize = 0;
		float progress = 0;
		float relativeProgress=0;
		for(int i = 0; i< assetBundleList.Count; i++)
		{
			int loadedCount,totalCount;
			long totalBytes,loadedBytes;
			float progress_;
			if(BundleManager.Instance.TryGetProgress(assetBundleList[i], out loadedCount, out totalCount, out totalBytes, out loadedBytes, out progress_, true))
			{
				totalSize += totalBytes;
				downloadedSize += loadedBytes;
				progress+= progress_;
			}
		}
		relativeProgress = Mathf.Round(progress * 100.0f/assetBundleList.Count);
		return relativeProgress;
	}
	
	public void LoadGame ()
	{
		// Chapters above 1 come from bundles, so their scenes are queued as bundle scenes;
		// chapters 0 and 1 queue the same names as build scenes. Both clear the list first, then
		// queue the environment, HeroScene and the mission, in that order.
		if(currentChapter > 1) {
			UIScreenState.MissionDetail.StateSceneTag.FlushScenes();
		
			UIScreenState.MissionDetail.StateSceneTag.AddBundleScene(getEnvironmentAssetBundleNameInChapter(currentChapter),null);
			UIScreenState.MissionDetail.StateSceneTag.AddBuildScene("HeroScene");		
			UIScreenState.MissionDetail.StateSceneTag.AddBundleScene(getMissionAssetBundleNameInChapter(currentChapter, currentMissionIndex, currentMission),null);
		} else {
			UIScreenState.MissionDetail.StateSceneTag.FlushScenes();
		
			UIScreenState.MissionDetail.StateSceneTag.AddBuildScene(getEnvironmentAssetBundleNameInChapter(currentChapter));
			UIScreenState.MissionDetail.StateSceneTag.AddBuildScene("HeroScene");		
			UIScreenState.MissionDetail.StateSceneTag.AddBuildScene(getMissionAssetBundleNameInChapter(currentChapter, currentMissionIndex, currentMission));
		}
	}
	
	/// <summary>
	/// Uses the last AGENT type in chapter 0, or index 0 if there is none. Returns true until that
	/// type's maxMissionsPlayed exceeds 1, and also when Instance is null.
	/// </summary>
	public bool ISFTUE() {
		int currMissionIndex = 0;		
		if(Instance != null)
		{	
			for(int j = 0; j < getNoOfMissionTypesinChapter(0); j++)
			{
				if(getMissionNameInAMissionCategory(0, j) == MissionType.AGENT)
				{																			
					currMissionIndex = j;
				}
			}			
			if(getMaxMissionPlayed(0, currMissionIndex) > 1)
			{
				return false;
			}
		}	 				
		return true;
   }

	/// <summary>
	/// True once chapter 0's AGENT progress exceeds 2; IsAgentFirstFTUECompleted uses the lower bar
	/// of 0.
	/// </summary>
	public bool IsAgentFTUECompleted()
	{		
		int currMissionIndex = 0;		
		for (int j = 0; j < Instance.getNoOfMissionTypesinChapter(0); j++)
		{
   			if (Instance.getMissionNameInAMissionCategory(0, j) == MissionType.AGENT)
			{
   				currMissionIndex = j;   					
			}   
		}		
		if (Instance.getMaxMissionPlayed(0, currMissionIndex) > 2)
		{     		
			return true;   		
		}				
		return false;
    }

   	public bool IsPowerUpFTUEMission()
    {
    		return false;
    }
   	
	/// <summary>
	/// True only while the current selection is chapter 0, the AGENT type, mission 1.
	/// </summary>
	public bool IsUpgradeFTUE() {
		int currMissionIndex = 0;		
		for(int j = 0; j < Instance.getNoOfMissionTypesinChapter(0); j++)
		{
   			if(Instance.getMissionNameInAMissionCategory(0, j) == MissionType.AGENT)
			{										
   				currMissionIndex = j;   					   				
			}   
		}		
		if(currentChapter == 0 && currentMissionIndex == currMissionIndex && currentMission == 1)
		{     		
			return true;   		
		}				
		return false;
    }
	/// <summary>
	/// True for chapter 0 AGENT missions 0 and 1.
	/// </summary>
	public bool ISFTUEMission(){
		int FTUEMissionIndex = 0;		
		for(int j = 0; j < Instance.getNoOfMissionTypesinChapter(0); j++)
		{
   			if(Instance.getMissionNameInAMissionCategory(0, j) == MissionType.AGENT)
			{							
   				FTUEMissionIndex = j;   					   				
			}   
		}	
		if(currentChapter == 0 && currentMissionIndex == FTUEMissionIndex && 
            currentMission < 2)
		{     		
			return true;   		
		}				
		return false;
	}
	
	/// <summary>
	/// Returns the last matching type index, or -1 with an error logged when the chapter has no
	/// such type; -1 throws if used as an index.
	/// </summary>
	public int GetMissionIndex(int chapterNo_, MissionType missionType_)
	{
		int currMissionTypeIndex = -1;
		for(int j = 0; j < getNoOfMissionTypesinChapter(chapterNo_); j++)
		{
   			if(getMissionNameInAMissionCategory(chapterNo_, j) == missionType_)
			{							
   				currMissionTypeIndex = j;   					   				
			}   
		}
		if (currMissionTypeIndex == -1) {
			Debug.LogError("MissionType Is Not There");
		}
		return currMissionTypeIndex;
	}
	
	public bool IsAgentFirstFTUECompleted()
	{		
		int currMissionIndex = 0;		
		for (int j = 0; j < Instance.getNoOfMissionTypesinChapter(0); j++)
		{
   			if (Instance.getMissionNameInAMissionCategory(0, j) == MissionType.AGENT)
			{
   				currMissionIndex = j;   					
			}   
		}		
		if (getMaxMissionPlayed(0, currMissionIndex) > 0)
		{     		
			return true;   		
		}				
		return false;
    }
	public string getActualMissionTypeName(int chapter, int missionType)
	{
		string actualMissionTypeName = allChaptersRef[chapter].GetComponent<ChapterDBInfo>().MissionTypes[missionType].actualMissionTypeName;
		return actualMissionTypeName;
	}
	
	/// <summary>
	/// Serializable progress for one chapter, with one entry per mission type in chapter order.
	/// </summary>
	[System.Serializable]
	public class ChaptersUnlockedStructrue
	{
		public List<ChaptersUnlockedSubCategory> missionsTypesPlayed;
	}
	
	[System.Serializable]
	public class ChaptersUnlockedSubCategory
	{
		/// <summary>
		/// Both values are mission numbers within a type; incrementMissions keeps maxMissionsPlayed
		/// at no more than count-1.
		/// </summary>
		public int lastMissionPlayed;
		public int maxMissionsPlayed;
	}
}
