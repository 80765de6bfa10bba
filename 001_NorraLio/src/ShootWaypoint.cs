/*
 * Holds an inspector-set shot count for a waypoint, exposed read-only.
 */
using UnityEngine;

public class ShootWaypoint : MonoBehaviour {

	[SerializeField]
	private int _TotalGunShoots;

	public int TotalGunShoots{
		get { return _TotalGunShoots; }
	}

	void Start () {
		
	}

	void Update () {
		
	}
}
