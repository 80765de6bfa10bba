using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds the role catalogue read by CharDBManager; the object lives on across scene loads.
/// </summary>
public class CharDBInfo : MonoBehaviour {

	public List<CharacterDBStructure.CharacterSubCategory> characterRoles;

    // Use this for initialization
	void Start () {
		// Keeps the catalogue object when a new scene loads, so the roles stay readable.
		DontDestroyOnLoad (this);
	}
    
    // Update is called once per frame
	void Update () {
    
	}
}
