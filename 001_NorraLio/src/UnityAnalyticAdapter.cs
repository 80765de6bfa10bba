/*
 * Passes custom events and purchase transactions straight to Unity Analytics. Instance finds an
 * existing scene object and keeps it across loads but never creates one, so it is null if none has
 * been placed in a scene.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UnityAnalyticAdapter : MonoBehaviour
{

    private static UnityAnalyticAdapter sInstance = null;

    public static UnityAnalyticAdapter Instance
    {
        get
        {
            if(sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<UnityAnalyticAdapter>() as UnityAnalyticAdapter;
                if(sInstance != null)
                {
                    GameObject.DontDestroyOnLoad(sInstance.gameObject);
                }
            }
            return sInstance;
        }
    }

    public void LogEventWithParams(string eventName, Dictionary<string, object> dictionary)
    {
        {
            Debug.Log("Unity LogEventWithParams " + eventName);
            // The dictionary goes through unchanged, so its values keep their types, unlike the
            // string copy that CommonAnalyticAdapter sends to Flurry.
            Analytics.CustomEvent(eventName, dictionary);
        }
    }
    public void LogEventTransaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
    {
        Analytics.Transaction(productId, amount, currency, receiptPurchaseData, signature);
    }
}
