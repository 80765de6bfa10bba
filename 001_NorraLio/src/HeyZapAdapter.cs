using UnityEngine;
using Heyzap;

/// <summary>
/// Interstitial ads through Heyzap: keeps one ad loaded and shows it on request, unless the
/// player has bought a pack that removes the ads.
/// </summary>
public class HeyZapAdapter : MonoBehaviour
{
	private static HeyZapAdapter sInstance = null;

	public static HeyZapAdapter Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<HeyZapAdapter>();
				if (sInstance != null)
				{
					DontDestroyOnLoad(sInstance.gameObject);
				}
			}
			return sInstance;
		}
	}

	[SerializeField] private string _PublisherId;

	/// <summary>
	/// True while a loaded ad is waiting to be shown.
	/// </summary>
	public bool isADAvailable;

	void Awake()
	{
		if (sInstance != null)
		{
			if (this != sInstance)
			{
				Destroy(this.gameObject);
				return;
			}
		}
		else
		{
			sInstance = this;
			DontDestroyOnLoad(this);
		}
	}

	void Start()
	{
		HeyzapAds.Start(_PublisherId, HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.SetDisplayListener(OnAdDisplay);
		HZInterstitialAd.Fetch();
	}

	/// <summary>
	/// Once an ad has been shown and closed the next one is loaded.
	/// </summary>
	private void OnAdDisplay(string adState, string adTag)
	{
		if (adState == "available")
		{
			isADAvailable = true;
		}
		else if (adState == "show" || adState == "fetch_failed")
		{
			isADAvailable = false;
		}
		else if (adState == "hide")
		{
			HZInterstitialAd.Fetch();
		}
	}

	public void ShowHeyZap()
	{
		if (SavedData.GetData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE) == 1)
		{
			return;
		}
		if (HZInterstitialAd.IsAvailable())
		{
			HZInterstitialAd.Show();
		}
	}
}
