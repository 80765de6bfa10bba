/*
 * Keeps one scene object alive across scene loads and uses it to turn purchase button clicks into
 * buy calls on IAPAdapter.Instance, one handler per product. A static field holds that object.
 * Awake claims the field for the first object and destroys later duplicates. The Instance getter
 * searches the scene when Awake has not run yet.
 */
using UnityEngine;
using MiniJSON;

public class CommonIAPAdapter : MonoBehaviour {

	/// <summary>
	/// Shared by Awake, the Instance getter and DestroyInstance; it stays null until one of the
	/// first two finds or claims an object.
	/// </summary>
	private static CommonIAPAdapter sInstance = null;

	public static CommonIAPAdapter Instance{
		get{
            // This lazy lookup serves callers that run before this component's Awake; if no active
            // component is found, the getter returns null.
            if (sInstance == null) 
            {
                sInstance = FindObjectOfType<CommonIAPAdapter>();
                if (sInstance != null)
                {
                    DontDestroyOnLoad(sInstance.gameObject);
                }
            }
			return CommonIAPAdapter.sInstance;
		}
	}

	public static void DestroyInstance(){
		// The field is cleared after destroying so that the next Instance access searches the
		// scene again.
		Destroy (CommonIAPAdapter.sInstance.gameObject);
		CommonIAPAdapter.sInstance = null;
	}

	// Use this for initialization
	void Awake () {
        // Only the first object to reach Awake keeps the field; any later copy destroys its whole
        // GameObject and returns at once.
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

	void Start () {
	}

	/// <summary>
	/// The handlers take no arguments and keep no state; which product is bought depends only on
	/// which IAPAdapter method each one calls.
	/// </summary>
	public void OnFirstCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins1();
	}

	public void OnSecondCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins2();
	}

	public void OnThirdCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins3();
	}

	public void OnFourthCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins4();
	}

	public void OnFifthCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins5();
	}

	public void OnSixthCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableCoins6();
	}

	public void OnFirstDiamondButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond1();
	}
	
	public void OnSecondDiamondButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond2();
	}
	
	public void OnThirdDiamondButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond3();
	}
	
	public void OnFourthDiamondButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond4();
	}

	public void OnFifthDiamondCoinButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond5();
	}

	public void OnSixthDiamondButtonClicked () {
		IAPAdapter.Instance.BuyConsumableDiamond6();
	}

	public void OnFirstPowerUpButtonClicked () {
		IAPAdapter.Instance.BuyConsumablePowerUps1();
	}

	public void OnSecondPowerUpButtonClicked () {
		IAPAdapter.Instance.BuyConsumablePowerUps2();
	}

	public void OnThirdPowerUpButtonClicked () {
		IAPAdapter.Instance.BuyConsumablePowerUps3();
	}

	public void OnFourthPowerUpButtonClicked () {
		IAPAdapter.Instance.BuyConsumablePowerUps4();
	}

	public void OnFullPowerUpButtonClicked () {
		IAPAdapter.Instance.BuyConsumableFullPowerUps();
	}
}
