// SKELETON: signatures only; issue 4 writes the behaviour.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAdapter : MonoBehaviour
{
	public static FlurryAdapter Instance { get { return FindObjectOfType<FlurryAdapter>(); } }
	public void LogEvent(string eventName) { }
	public void LogEventWithParams(string eventName, Dictionary<string, string> parameters) { }
}
