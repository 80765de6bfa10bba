/*
 * Holds the per-chapter mission data list and keeps its object alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionDBInfo : MonoBehaviour {
	//for Mission DB
	public List<MissionDBStructure.MissionInfoStructure> Chapters;
	void Start () {
		DontDestroyOnLoad(this);
	}

	void Update () {
		
	}

	
}
