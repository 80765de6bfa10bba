/*
 * Launches a rigidbody at a target by working out a launch angle from the flat-ground projectile
 * range and turning it toward the target. Start does this once, at speed 30.
 */
using UnityEngine;

public class BallisticLauncherTest : MonoBehaviour 
{
	public GameObject ballGameObject;
	public Transform target;

	// Use this for initialization
	void Start () 
	{
		ThrowBallAtTargetLocation(target.position, 30);
	}

	public void ThrowBallAtTargetLocation(Vector3 targetLocation, float initialVelocity)
	{
		Vector3 direction = targetLocation - transform.position;
		Vector3 flatTargetDirection = direction.normalized;

		float targetDistance = Vector3.Distance(targetLocation, transform.position);

		// Uses the straight-line distance, so any height difference is ignored. If gravity times
		// distance exceeds the speed squared, the Asin input is above 1 and the angle is NaN.
		float firingElevationAngle = FiringElevationAngle(Physics.gravity.magnitude,
			targetDistance,
			initialVelocity);
		// The tilt is measured from transform.up toward forward, so it gives the high lob with the
		// same range: a 15° tilt means 75° above horizontal.
		Vector3 elevation = Quaternion.AngleAxis(firingElevationAngle, transform.right) * transform.up;
		float directionAngle = AngleBetweenAboutAxis(transform.forward, flatTargetDirection, transform.up);
		Vector3 elevatedAngledFrowardVector = Quaternion.AngleAxis(directionAngle, transform.up) * elevation * initialVelocity;

		ballGameObject.GetComponent<Rigidbody>().AddForce(elevatedAngledFrowardVector, ForceMode.VelocityChange);
	}

	/// <summary>
	/// Signed angle in degrees from v1 to v2 about n. With v1 perpendicular to n, any part of v2
	/// along n drops out, so this is the yaw; for example, forward to right gives +90.
	/// </summary>
	public static float AngleBetweenAboutAxis(Vector3 v1, Vector3 v2, Vector3 n)
	{
		return Mathf.Atan2(
			Vector3.Dot(n, Vector3.Cross(v1, v2)),
			Vector3.Dot(v1, v2)) * Mathf.Rad2Deg;
	}

	private float FiringElevationAngle(float gravity, float distance, float initialVelocity)
	{
		// Derived from range d = v²·sin(2θ)/g. With g 9.81, d 45.87 and v 30 the ratio is about
		// 0.5, Asin gives 30°, and halving gives 15°.
		float angle = 0.5f * Mathf.Asin((gravity * distance) / (initialVelocity * initialVelocity)) * Mathf.Rad2Deg;
		return angle;
	}
}
