/*
 * Watches for the crowd character of the parent GoAway to come within _Range of this point. It
 * then reports the parent AIConfig's object to the MissionManager, once.
 */
using UnityEngine;

public class GoAwayPoints : MonoBehaviour 
{
    [SerializeField]
    private float               _Range = 1.0f;

    private bool                mReachedTheTarget;
    private GoAway              mGoAway;
    private Transform           mCrowd;
    private MissionManager      mMissionManager;

	// Use this for initialization
	void Start () 
    {
        mMissionManager = FindObjectOfType<MissionManager>();

        mGoAway = GetComponentInParent<GoAway>();

        if (mGoAway != null)
        {
            // The crowd transform is read only here, so the GoAway's CrowdAIInstance must already
            // be set when this Start runs.
            mCrowd = mGoAway.CrowdAIInstance.transform;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!mReachedTheTarget && mGoAway != null)
        {
            float distance = Vector3.Distance(transform.position, mCrowd.position);

            // The distance must be strictly less than _Range; at the default of 1.0, exactly one
            // unit away does not count.
            if (distance < _Range)
            {
                AIConfig aiConfig = gameObject.GetComponentInParent<AIConfig>();
                if (aiConfig != null) 
                {
                    // The latch is set only when an AIConfig parent exists, so without one the
                    // check repeats every frame.
                    mReachedTheTarget = true;

                    mMissionManager.ReachedTheDestination(aiConfig.transform.gameObject);
                }
            }
        }
	}
}
