/*
 * Configures one special move, a jump or ladder climb, from the location it sits on toward
 * ReachableTarget. ReachableLocation keys these by the target's name and reads ImpactDistance at
 * MicroType to place the approach point.
 */
using UnityEngine;

public class MicroMovement : MonoBehaviour 
{
	public enum Type
	{
		LONG_JUMP,
		SHORT_JUMP,
		LADDER_CLIMB,
		SHORT_JUMP_ALT,
	}

	/// <summary>
	/// Indexed by (int)Type, so the order must follow the enum: each jump uses 2.44 units and
	/// LADDER_CLIMB uses 0.
	/// </summary>
	private float[] mImpactDistance = new float[4]{ 2.44f, 2.44f, 0.0f, 2.44f };

	public float[] ImpactDistance{ get { return mImpactDistance; }}

	[SerializeField]
	private MicroMovement.Type _MicroType;
	public  MicroMovement.Type MicroType{get{return _MicroType;}}

	[SerializeField]
	private ReachableLocation 	_ReachableTarget;
	public  ReachableLocation	ReachableTarget{get{return _ReachableTarget;}}

	[SerializeField]
	private Transform 			_AnticipationStartPoint;
	public  Transform			AnticipationStartPoint{get{return _AnticipationStartPoint;}}

	[SerializeField]
	private Transform 			_LandingStartPoint;
	public  Transform			LandingStartPoint{get{return _LandingStartPoint;}}
}
