/*
 * Sends one analytics event to two backends: Unity Analytics gets the raw parameter dictionary,
 * and Flurry gets a copy with every value turned into a string. Each send sits in its own try
 * block, so if the first fails the second still runs, and either failure only logs a warning.
 * Instance finds an existing scene object and keeps it across scene loads, but never creates one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonAnalyticAdapter : MonoBehaviour
{
    private static CommonAnalyticAdapter sInstance = null;

    int mInGameRetryCount;

    public static CommonAnalyticAdapter Instance {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<CommonAnalyticAdapter>() as CommonAnalyticAdapter;
                if (sInstance != null)
                {
                    GameObject.DontDestroyOnLoad(sInstance.gameObject);
                }
            }
            return sInstance;
        }
    }

    public int InGameRetryCount
    {
        get
        {
            return mInGameRetryCount;
        }
        set
        {
            mInGameRetryCount = value;
        }
    }
    public void LogEventWithParams(string eventName, Dictionary<string, object> dictionary)
    {
        {
            Debug.Log("Common LogEventWithParams " + eventName + dictionary);
            try
            {
                // If no UnityAnalyticAdapter is in the scene, Instance is null and this call
                // throws; the catch turns that into a warning.
                UnityAnalyticAdapter.Instance.LogEventWithParams(eventName, dictionary);
            }
            catch
            {
                Debug.LogWarning("Exception Raised in Unity Analytics");
            }

            // Null values become empty strings for Flurry; e.g. {"level": 3, "mode": null} is sent
            // as {"level": "3", "mode": ""}.
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            try
            {
                // A null dictionary is sent to Flurry as an event with no parameters.
                if (dictionary == null)
                {
                    FlurryAdapter.Instance.LogEvent(eventName);
                }
                else
                {
                    foreach (KeyValuePair<string, object> kvp in dictionary)
                    {
                        parameters.Add(kvp.Key, (kvp.Value != null) ? kvp.Value.ToString() : string.Empty);
                    }

                    FlurryAdapter.Instance.LogEventWithParams(eventName, parameters);
                }
            }
            catch
            {
                Debug.LogWarning("Exception Raised in Flurry Analytics");
            }

        }
    }
}
