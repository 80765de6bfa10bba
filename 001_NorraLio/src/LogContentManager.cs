using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component for the log panel. Its lifecycle methods have empty bodies.
/// </summary>
public class LogContentManager : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
