using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Holds the upgrade list for one character; CharUpgradeManager reads it from the currently
/// selected hero.
/// </summary>
public class CharAssetInfo : MonoBehaviour {
	public List<SubCharacterStructure.CharacterSubCategory> upgrades;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
