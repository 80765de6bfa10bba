/*
 * Moves a pooled bullet toward a jittered point on a target. Fire detaches it from its holder and
 * records the target. Update then moves it at _Speed units per second until it arrives. On arrival
 * it notifies the shooter's current AI state, re-attaches at its saved local position and
 * deactivates.
 */
using UnityEngine;

public class BulletTrail : MonoBehaviour 
{
    [SerializeField]
    private float               _Speed = 10.0f;

    private bool                mIsBulletFired;
    private Vector3             mTarget;
    private State               mCurrentState;
    private GameObject          parent;
    private Vector3             initPos;

    private CrowdAI             mCrowdAI;

	// Update is called once per frame
	void Update () 
    {
	    if(mIsBulletFired)
        {
            transform.position = Vector3.MoveTowards(transform.position, mTarget, Time.deltaTime * _Speed);

            // MoveTowards never overshoots, so the distance reaches exactly zero and this check
            // fires.
            if(Vector3.Distance(transform.position, mTarget) <= 0.0f)
            {
                mIsBulletFired = false;

                // Arrival is reported to whichever state is current when the bullet arrives, not
                // the one current at firing.
                mCrowdAI.CurrentAIState.OnBulletReached();

                transform.parent = parent.transform;
                transform.localPosition = initPos;

                gameObject.SetActive(false);
            }
        }
	}

    public void Fire(CrowdAI crowdAI_, GameObject target_)
    {
        crowdAI_.ShowParticle(Location.CrowdGun);

        mCrowdAI = crowdAI_;

        // Aims half a unit along the target's local up axis, then adds separate random offsets of
        // up to a third of a unit in world x and y.
        Vector3 tempVector = target_.transform.TransformPoint(Vector3.up / 2.0f);
        tempVector = new Vector3(tempVector.x + Random.insideUnitCircle.x / 3, tempVector.y + Random.insideUnitCircle.y / 3, tempVector.z);
        mTarget = tempVector;

        mIsBulletFired = true;

        // The holder and local position are saved before detaching so that Update can return the
        // bullet to the same slot.
        parent = transform.parent.gameObject;
        initPos = transform.localPosition;
        transform.parent = null;
    }
}
