/*
 * Loads chapter data in two stages. At Awake, a chapter prefab held by the scene is instantiated
 * so the first chapter is usable at once. A coroutine then initializes BundleManager, downloads
 * the info database bundle and replaces missionDBRef with it. Chapter objects, save slots and
 * per-chapter save data are rebuilt for the full chapter count before ChapterDBManager loads them
 * all. The chapter getters read whichever database missionDBRef holds at the time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using NorraLio.AssetBundles;

public class MissionDBManager : MonoBehaviour {

	private static MissionDBManager sInstance;

	/// <summary>
	/// Static flag set once BundleManager reports ready; nothing here clears it.
	/// </summary>
	public static bool isManifestLoaded;

	GameObject missionDBRef;

	public GameObject missionDBObjSingleChapter;

	private string assetUrl = "https://cdn.example/v_1_0_5/AssetBundles";

	private static string infoDbAssetBundleName = "infodb";

    public static MissionDBManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<MissionDBManager>();
            }

            return sInstance;
        }
    }

    void Awake()
    {
		// Runs first so chapter data exists synchronously while the download coroutines wait
		// across frames.
		LoadFirstChapter();

		startChapterDownloadFlow();
    }

	public void startChapterDownloadFlow(){
		StartCoroutine(loadManifest());
	}

	public IEnumerator loadManifest()
	{
        BundleManager.CreateInstance().Initialize(assetUrl);

        // Polls once per frame until BundleManager is ready. The mission and character database
        // loads both start only after that, and then run side by side.
        while (!BundleManager.Instance.IsReady)
        {
            yield return null;
        }

        isManifestLoaded = true;

        StartCoroutine(loadMissionDB());
		StartCoroutine(CharDBManager.Instance.LoadCharDB());
	}

	// Update is called once per frame
	void Update () {
		
	}

	public IEnumerator loadMissionDB()
	{
		BundleManager.Instance.DownloadAndLoadBundle(infoDbAssetBundleName, ThreadPriority.Normal, true);

		while (!BundleManager.Instance.IsBundleLoaded(infoDbAssetBundleName, true))
		{
			yield return null;
		}

		var proc = BundleManager.Instance.GetLoadAssetProcess(infoDbAssetBundleName, null, null);
		proc.Start();
		while (!proc.IsDone)
		{
			yield return null;
		}

		missionDBRef = proc.GetGameObjectFromAsset();

		int maxChapters = missionDBRef.GetComponent<MissionDBInfo>().Chapters.Count;

		ChapterDBManager.Instance.allChaptersRef = new GameObject[maxChapters];

		// Slots 0 and 1 reuse ChapterDBManager's existing first and second chapter objects, and
		// later chapters get new empty GameObjects. Bundle names are registered in chapter order.
		for (int i=0; i<getNoOfChapters(); i++)
		{
			if(i == 0) {
				ChapterDBManager.Instance.allChaptersRef[0] = ChapterDBManager.Instance.firstChapterDB;
			}
			else if(i == 1) {
				ChapterDBManager.Instance.allChaptersRef[1] = ChapterDBManager.Instance.secondChapterDB;
			}
			else {
				ChapterDBManager.Instance.allChaptersRef[i] = new GameObject();
			}

			ChapterDBManager.Instance.setChapterDBAssetBundleNames(getChapterAssetBundleName(i));

		}
		// Save data is sized for the full chapter count before the loop below reads each chapter
		// from it.
		SaveDBManager.Instance.initChapterDataSaving(maxChapters, SaveDBManager.Instance._noOfMissionTypes);

		for (int i = 0; i < getNoOfChapters(); i++) {
			SaveDBManager.Instance.updateChapterDBFromSaveDB (i);
		}

		ChapterDBManager.Instance.loadAllChapterDbs();
	}

	public void LoadFirstChapter(){
		
		missionDBRef = Instantiate (missionDBObjSingleChapter);

		ChapterDBManager.Instance.loadSingleChapter ();

		// Two chapters get save slots and unlocked levels here, but only chapter 0 is filled from
		// save data.
		SaveDBManager.Instance.initChapterDataSaving (2, SaveDBManager.Instance._noOfMissionTypes);

		for (int i = 0; i < 2; i++) {
			ChapterDBManager.Instance.UnlockLevels (i);
		}

		SaveDBManager.Instance.updateChapterDBFromSaveDB (0);
	}

	public int getNoOfChapters()
	{
		int chapters = missionDBRef.GetComponent<MissionDBInfo>().Chapters.Count;
		return chapters;
	}

	public string getChapterName(int chapterno)
	{
		string chapterName = missionDBRef.GetComponent<MissionDBInfo>().Chapters[chapterno].ChapterName;
		return chapterName;
	}

	public string getChapterAssetBundleName(int chapterno)
	{
		string missionDBAssetName = missionDBRef.GetComponent<MissionDBInfo>().Chapters[chapterno].ChapterAssetBundle;
		return missionDBAssetName;
	}

	public GameObject getChapterDownloadBG(int chapterno)
	{
		return missionDBRef.GetComponent<MissionDBInfo>().Chapters[chapterno].chapterDownloadBG;
	}
}
