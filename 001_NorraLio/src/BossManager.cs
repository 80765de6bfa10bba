/*
 * When the scene starts, gives each listed object that has a CoverBoss its list index and the list
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossManager : MonoBehaviour {

	[HideInInspector]
	public List<GameObject> gos = new List<GameObject>();

	void Start () {
		for (int i = 0; i < gos.Count; i++) {
			if (gos[i].GetComponent<CoverBoss>() != null){
				gos[i].GetComponent<CoverBoss>().StartMoving(i, gos.Count);
			}
		}
	}
}
