/*
 * An empty marker component: ThrowableTravel.GotHit bounces a throwable onto a Dustbin within
 * range.
 */
using UnityEngine;

public class Dustbin : MonoBehaviour 
{
	private void Start () 
	{
	}

	public void StartFindingTarget()
	{
	
	}

	private void TargetIsInRange()
	{

	}

	private void TargetIsNotInRange()
	{
	
	}
}
