using UnityEngine;

/// <summary>
/// Passes the engine's application pause and resume on to every listener of
/// OnApplicationPauseEvent: true when the app goes to the background, false when it comes back.
/// </summary>
public class InterruptHandler : MonoBehaviour
{
	public delegate void ApplicationPauseAction(bool paused);
	public static event ApplicationPauseAction OnApplicationPauseEvent;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationPause(bool paused)
	{
		if (OnApplicationPauseEvent != null)
		{
			OnApplicationPauseEvent(paused);
		}
	}
}
