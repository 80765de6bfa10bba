/*
 * Starts purchases through SDKUnityCore.pay for a fixed set of coin, diamond and power-up
 * products, with one public handler per product. Every handler returns at once unless the app is
 * running on Android. Otherwise it builds a two-entry dictionary of the app name and a literal
 * product id, serializes it with MiniJSON and passes the string to pay. Awake keeps the first
 * instance alive across scene loads and destroys duplicates, and the Instance getter searches the
 * scene when no instance is stored yet.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class NineGameAdapter : MonoBehaviour {

	/// <summary>
	/// Set by Awake or the Instance getter and cleared by DestroyInstance.
	/// </summary>
	private static NineGameAdapter sInstance = null;

	/// <summary>
	/// Sent unchanged as the APP_NAME value of every payment request built below.
	/// </summary>
	private string app_name="Being Daldetra";

	public static NineGameAdapter Instance{
		get{
            if (sInstance == null) 
            {
                // Returns null when no active component of this type exists, so callers must
                // handle a null instance.
                sInstance = FindObjectOfType<NineGameAdapter>();
                if (sInstance != null)
                {
                    DontDestroyOnLoad(sInstance.gameObject);
                }
            }
			return NineGameAdapter.sInstance;
		}
	}

	public static void DestroyInstance(){
		// Clearing the field after destroying lets a later Instance access find another object.
		Destroy (NineGameAdapter.sInstance.gameObject);
		NineGameAdapter.sInstance = null;
	}

	// Use this for initialization
	void Awake () {
        // When two copies load, the one that reaches Awake first keeps the field and the other is
        // destroyed before it can register.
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

	// Update is called once per frame
	void Update () {
		
	}

	public void OnFirstCoinButtonClicked (){
		// Off Android the handler returns silently, so clicks in the editor or on other platforms
		// start no payment.
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		// The dictionary becomes a flat JSON object with two string fields: the APP_NAME key maps
		// to app_name and the PRODUCT_ID key maps to this handler's product id. The key names come
		// from SDKUnityProtocolKeys.
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		// Add throws on a repeated key, but each click builds a fresh dictionary, so each Add runs
		// once per click.
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_1");
		string json = Json.Serialize(publicCode);
		// pay receives only the JSON text, and this method returns without reading any result.
		SDKUnityCore.pay(json);
	}

	/// <summary>
	/// Same steps as the first coin handler; only the product id string differs, and the handlers
	/// below follow the same pattern.
	/// </summary>
	public void OnSecondCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_2");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnThirdCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_3");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFourthCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_4");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFifthCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_5");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnSixthCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_COIN_6");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFirstDiamondButtonClicked() {
		// This is logged before the platform check, so the message appears even where no payment
		// starts. Only this handler and the third diamond handler log it.
		Debug.Log("Start Pay!");
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_1");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnSecondDiamondButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_2");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnThirdDiamondButtonClicked() {
		// Same log-before-check order as the first diamond handler.
		Debug.Log("Start Pay!");
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_3");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFourthDiamondButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_4");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFifthDiamondCoinButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_5");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	/// <summary>
	/// The product ids are literal strings, so changing a store product means editing the string
	/// inside its own handler.
	/// </summary>
	public void OnSixthDiamondButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_DIAMOND_6");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	/// <summary>
	/// The power-up handlers repeat the coin handler steps with their own product ids.
	/// </summary>
	public void OnFirstPowerUpButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_POWERUP_1");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnSecondPowerUpButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_POWERUP_2");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnThirdPowerUpButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_POWERUP_3");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	public void OnFourthPowerUpButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_POWERUP_4");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}

	/// <summary>
	/// Requests the full power-up product; each click builds a new request, so repeated clicks send
	/// repeated, independent pay calls.
	/// </summary>
	public void OnFullPowerUpButtonClicked() {
		if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
		Dictionary<string, string> publicCode = new Dictionary<string, string>();
		publicCode.Add(SDKUnityProtocolKeys.APP_NAME, app_name);
		publicCode.Add(SDKUnityProtocolKeys.PRODUCT_ID, "YOUR_PRODUCT_ID_POWERUP_FULL");
		string json = Json.Serialize(publicCode);
		SDKUnityCore.pay(json);
	}
}
