using UnityEngine;
using UnityEngine.UI;

public class GameDataContentManager : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void DeletePreference()
	{
		// This removes every PlayerPrefs key of the game, not only debug ones.
		PlayerPrefs.DeleteAll();
	}

	public void DeleteCashe()
	{
		Caching.CleanCache();
	}
}
