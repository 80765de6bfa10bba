/*
 * Fetches the app's ad configuration as JSON and picks which ad network to use. In Awake the
 * stored current-network preference is first seeded with the inspector default if it is absent,
 * and then a coroutine downloads the configuration for this app id and platform. JsonUtility
 * parses the reply into nested scene, object and provider arrays. Each provider id is matched
 * against the inspector list that maps server strings to enum members, and any provider flagged
 * "on" overwrites the stored preference. When several providers are on, the last one in scene,
 * object and provider order wins.
 */
using UnityEngine;
using System.Collections;

public class AdNetworkServerAdapter : MonoBehaviour {
	#region SINGLETON PATTERN
	#endregion

	#region VARIABLES & PROPERTIES
	#endregion

	#region VARIABLE CLASSES
	/// <summary>
	/// The member name, via ToString, is the value written to the preference, so renaming a member
	/// changes what is stored and compared.
	/// </summary>
	public enum ADNetworkList
	{
		Torlara = 0,
		Greedy = 1,
	}

	[System.Serializable]
	public class AdServerInfo {
		public int status;
		public string message;
		public JsonInfo json;
	}

	[System.Serializable]
	public class JsonInfo {
		public string gameId;
		public string platform;
		public ScenetInfo[] scenes;
	}
	[System.Serializable]
	public class ScenetInfo {
		public string sceneId;
		public AdObjectInfo[] objects;
	}
	[System.Serializable]
	public class AdObjectInfo {
		public string objectId;
		public AdProvideInfo[] adproviders;
	}
	[System.Serializable]
	public class AdProvideInfo {
		public string adProviderId;
		public string flag;
	}

	/// <summary>
	/// One inspector entry that maps a server adProviderId string to an enum member.
	/// </summary>
	[System.Serializable]
	public class ADNetworkListServerDataContainer
	{
		[SerializeField]
		private string _ServerValue;
		[SerializeField]
		private ADNetworkList _AdnetWorkType;
		
		public string ServerValue {
			get {
				return _ServerValue;
			}
			set {
				_ServerValue = value;
			}
		}
		public ADNetworkList AdnetWorkType {
			get {
				return _AdnetWorkType;
			}
			set {
				_AdnetWorkType = value;
			}
		}
	}
	#endregion

	#region ATTRIBUTES
	[SerializeField]
	public ADNetworkList _DefaultAdNetwork;
	
	[SerializeField]
	private System.Collections.Generic.List<ADNetworkListServerDataContainer> _ADNetworkListServerDataContainerList = new System.Collections.Generic.List<ADNetworkListServerDataContainer>();
	#endregion
	
	#region  cALLBACK METHOD
	#endregion
	
	#region METHOD
	void Awake ()
	{
		// Seeds the preference only on first run, so a network chosen by an earlier server reply
		// survives restarts.
		if (!PlayerPrefs.HasKey(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK.ToString()))
		{
			SavedData.StoreData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK, _DefaultAdNetwork.ToString());
		}
		StartCoroutine (HandleAdServerStatus ());
	}
	System.Collections.IEnumerator HandleAdServerStatus()
	{
		WWW adjsonWWW = new WWW (GetURL ());
		// Resumes once the request completes, then hands the response text to the parser.
		yield return adjsonWWW;
		HandleServerJSON (adjsonWWW.text);
	}

	public string GetURL()
	{
		return "http://ads.example//index.php/apis/get_ads/format/json/game/" + GetGameID () + "/platform/" + GetURLPlatform ();
	}

	string GetURLPlatform()
	{
		return "android";
	}

	string GetGameID()
	{
		return Application.bundleIdentifier;
	}
	
	void HandleServerJSON(string jsonText)
	{
		AdServerInfo adServerInfo = JsonUtility.FromJson<AdServerInfo> (jsonText);
		for (int i = 0; i < adServerInfo.json.scenes.Length; i++) {
			for(int j = 0 ; j < adServerInfo.json.scenes[i].objects.Length ; j++)
			{
				HandleAdProviderInfo(adServerInfo.json.scenes[i].objects[j].adproviders);
			}
		}
	}

	private void HandleAdProviderInfo(AdProvideInfo[] adprovideInfoArray)
	{
		for(int i = 0 ; i < adprovideInfoArray.Length ; i++)
		{
			// Find returns the first container whose ServerValue exactly equals the id; ids with
			// no container are skipped.
			ADNetworkListServerDataContainer container = _ADNetworkListServerDataContainerList.Find(obj => obj.ServerValue == adprovideInfoArray[i].adProviderId);
			if(container == null)
			{
				continue;
			}
			ADNetworkList adnetWorkTemp  = container.AdnetWorkType;
			string flagValue = "on";// marking adset to on
			// This is an exact, case-sensitive match against "on". Any other flag leaves the
			// preference unchanged.
			if(adprovideInfoArray[i].flag == flagValue)
			{
				SavedData.StoreData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK,adnetWorkTemp.ToString());
				
			}
		}
	}
	#endregion
}
