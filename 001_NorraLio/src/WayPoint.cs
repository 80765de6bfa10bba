/*
 * Holds a per-point wait in seconds, read by VehicleAI after arriving.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {

	[SerializeField]
	private float _WaitTime;
	[HideInInspector]
	public float WaitTime{
		get{ return _WaitTime;}
		set{ _WaitTime = value;}
	}

}
