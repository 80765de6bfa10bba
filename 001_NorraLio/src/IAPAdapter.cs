using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using NorraLio.Popup;

/// <summary>
/// The store: sells the game's consumable packs through Unity IAP and grants the goods only when
/// the store reports a purchase as paid. Every product list is indexed in the order of
/// sProductIds: coin packs 0 to 5, diamond packs 6 to 11, the power-up packs precision, slow time,
/// target and reload at 12 to 15, and the full power-up pack at 16.
/// </summary>
public class IAPAdapter : MonoBehaviour, IStoreListener
{
	private static IAPAdapter sInstance = null;

	public static IAPAdapter Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<IAPAdapter>();
				if (sInstance != null)
				{
					DontDestroyOnLoad(sInstance.gameObject);
				}
			}
			return sInstance;
		}
	}

	public delegate void AdsFreeAction();
	/// <summary>
	/// Raised when a pack that removes the ads has been paid for.
	/// </summary>
	public static event AdsFreeAction OnAdsFreeEvent;

	private static readonly string[] sProductIds =
	{
		"coin_1", "coin_2", "coin_3", "coin_4", "coin_5", "coin_6",
		"diamond_1", "diamond_2", "diamond_3", "diamond_4", "diamond_5", "diamond_6",
		"powerup_1", "powerup_2", "powerup_3", "powerup_4", "powerup_full"
	};

	/// <summary>
	/// Amount each pack gives: coins, diamonds, or of each power-up it holds. Set in the scene.
	/// </summary>
	public List<int> _Coinlist = new List<int>();
	/// <summary>
	/// The store listing of each product, filled once the store is ready: price text, title, and
	/// the tags the listing carries ("ADS FREE" in the description, "SALE" in the title).
	/// </summary>
	public List<string> _Currency = new List<string>();
	public List<string> _TitleName = new List<string>();
	public List<string> _AdsFree = new List<string>();
	public List<string> _SaleList = new List<string>();

	/// <summary>
	/// Set by the screens that send the player to the deals screen, which opens on the coin or
	/// diamond tab and clears the flag.
	/// </summary>
	public bool isCoinSelected;
	public bool isDiamondSelected;

	private IStoreController mStoreController;
	private InternetReachabilityVerifier mInternetCheck;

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
		if (mStoreController == null)
		{
			ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			for (int i = 0; i < sProductIds.Length; i++)
			{
				builder.AddProduct(sProductIds[i], ProductType.Consumable);
			}
			UnityPurchasing.Initialize(this, builder);
		}
	}

	/// <summary>
	/// Only a verified connection counts; otherwise the no-internet popup is shown and false
	/// returned.
	/// </summary>
	public bool CheckInternet()
	{
		if (mInternetCheck == null)
		{
			mInternetCheck = FindObjectOfType<InternetReachabilityVerifier>();
		}

		if (mInternetCheck != null && mInternetCheck.status == InternetReachabilityVerifier.Status.NetVerified)
		{
			return true;
		}

		PopupManager.Instance.ShowPopup("PfNointernet", ResultNoInternet, true);
		return false;
	}

	public void ResultNoInternet(int _Options)
	{
		if (_Options == 1 || _Options == -1)
		{
			PopupManager.Instance.HidePopup();
		}
	}

	public void BuyConsumableCoins1() { BuyProductID(0); }
	public void BuyConsumableCoins2() { BuyProductID(1); }
	public void BuyConsumableCoins3() { BuyProductID(2); }
	public void BuyConsumableCoins4() { BuyProductID(3); }
	public void BuyConsumableCoins5() { BuyProductID(4); }
	public void BuyConsumableCoins6() { BuyProductID(5); }
	public void BuyConsumableDiamond1() { BuyProductID(6); }
	public void BuyConsumableDiamond2() { BuyProductID(7); }
	public void BuyConsumableDiamond3() { BuyProductID(8); }
	public void BuyConsumableDiamond4() { BuyProductID(9); }
	public void BuyConsumableDiamond5() { BuyProductID(10); }
	public void BuyConsumableDiamond6() { BuyProductID(11); }
	public void BuyConsumablePowerUps1() { BuyProductID(12); }
	public void BuyConsumablePowerUps2() { BuyProductID(13); }
	public void BuyConsumablePowerUps3() { BuyProductID(14); }
	public void BuyConsumablePowerUps4() { BuyProductID(15); }
	public void BuyConsumableFullPowerUps() { BuyProductID(16); }

	private void BuyProductID(int index)
	{
		if (mStoreController == null)
		{
			Debug.Log("BuyProductID: the store is not ready");
			return;
		}

		Product product = mStoreController.products.WithID(sProductIds[index]);
		if (product != null && product.availableToPurchase)
		{
			mStoreController.InitiatePurchase(product);
		}
		else
		{
			Debug.Log("BuyProductID: " + sProductIds[index] + " is not for sale");
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		mStoreController = controller;
		_Currency.Clear();
		_TitleName.Clear();
		_AdsFree.Clear();
		_SaleList.Clear();
		for (int i = 0; i < sProductIds.Length; i++)
		{
			ProductMetadata metadata = controller.products.WithID(sProductIds[i]).metadata;
			_Currency.Add(metadata.localizedPriceString);
			_TitleName.Add(metadata.localizedTitle);
			_AdsFree.Add(metadata.localizedDescription);
			_SaleList.Add(metadata.localizedTitle);
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("IAP initialization failed: " + error);
	}

	/// <summary>
	/// Called by the store for a paid purchase only; this is where the goods are granted.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		int index = System.Array.IndexOf(sProductIds, e.purchasedProduct.definition.id);
		int amount = _Coinlist[index];

		if (index <= 5)
		{
			CurrencyManager.Instance.incrementInGameCurrency(amount);
		}
		else if (index <= 11)
		{
			CurrencyManager.Instance.incrementPremiumCurrency(amount);
		}
		else
		{
			if (index == 12 || index == 16)
			{
				AddPowerUp(SavedData.INT_PREF.PREF_POWER_PRECISION, amount);
			}
			if (index == 13 || index == 16)
			{
				AddPowerUp(SavedData.INT_PREF.PREF_POWER_SLOWTIME, amount);
			}
			if (index == 14 || index == 16)
			{
				AddPowerUp(SavedData.INT_PREF.PREF_POWER_TARGET, amount);
			}
			if (index == 15 || index == 16)
			{
				AddPowerUp(SavedData.INT_PREF.PREF_POWER_RELOAD, amount);
			}
		}

		if (_AdsFree[index].Contains("ADS FREE"))
		{
			SavedData.StoreData(SavedData.INT_PREF.PREF_HEYZAP_ADFREE, 1);
			if (OnAdsFreeEvent != null)
			{
				OnAdsFreeEvent();
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
	}

	private void AddPowerUp(SavedData.INT_PREF powerUp, int amount)
	{
		SavedData.StoreData(powerUp, SavedData.GetData(powerUp) + amount);
	}
}
