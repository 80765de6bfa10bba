using UnityEngine;

[System.Serializable]
public class MissionDBStructure {

	/// <summary>
	/// Serializable so chapter entries can be edited in the Inspector.
	/// </summary>
	[System.Serializable]
	public class MissionInfoStructure
	{
		public string ChapterName;

		public string ChapterAssetBundle;

		public GameObject chapterDownloadBG;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
