using UnityEngine;

/// <summary>
/// Marker component for the briefcase object. It has no behaviour of its own.
/// </summary>
public class Briefcase : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
