/*
 * Starts and exits a native SDK on Android only; on any other platform both methods just log and
 * return.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class SDKGameDemo : MonoBehaviour {
    
    public Vector2 scrollPosition = new Vector2(0,0);
	public Texture2D texture2D;
	public static string purchased = string.Empty;
	
    // Use this for initialization
    void Start ()
    {      
    }
	
	// Update is called once per frame
	void Update () {
		
	}
		
    /**
     * Initializes the SDK.
     */
    private void initSDK()
    {
        Debug.Log("Start InitSDK!");

        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        string appId = "YOUR_APP_ID";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // The app id goes into a dictionary under the SDK's key, and the dictionary is sent as one
        // JSON string.
        dict.Add(SDKUnityProtocolKeys.APP_ID, appId);

        // Json.Serialize turns the dictionary into a JSON object string for the native init call.
        string param = Json.Serialize(dict);

            SDKUnityCore.init(param);
    }

    private void exitSDK()
    {
        Debug.Log("Exit!");

        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

            SDKUnityCore.exitSDK();
    }
}
