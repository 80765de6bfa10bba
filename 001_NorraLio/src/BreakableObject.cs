using UnityEngine;

public class BreakableObject : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

	/// <summary>
	/// One hit hides the object rather than destroying it, so it can be turned back on.
	/// </summary>
	public void ReceivedGunFier()
	{
		gameObject.SetActive(false);
	}
}
