using System.Collections.Generic;
using UnityEngine;
using FlurrySDK;

/// <summary>
/// Sends analytics events to Flurry; the session starts when the object wakes, with the API key
/// set in the scene.
/// </summary>
public class FlurryAdapter : MonoBehaviour
{
	private static FlurryAdapter sInstance = null;

	public static FlurryAdapter Instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = FindObjectOfType<FlurryAdapter>();
				if (sInstance != null)
				{
					DontDestroyOnLoad(sInstance.gameObject);
				}
			}
			return sInstance;
		}
	}

	[SerializeField] private string _ApiKey;

	void Awake()
	{
		new Flurry.Builder().Build(_ApiKey);
	}

	public void LogEvent(string eventName)
	{
		Flurry.LogEvent(eventName);
	}

	public void LogEventWithParams(string eventName, Dictionary<string, string> parameters)
	{
		Flurry.LogEvent(eventName, parameters);
	}
}
