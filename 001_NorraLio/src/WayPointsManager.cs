using System.Collections.Generic;
using UnityEngine;

public class WayPointsManager : MonoBehaviour
{

    /// <summary>
    /// List of All Transform Points
    /// </summary>
    private List<Transform> mWayPoints;

    /// <summary>
    /// List of All WayPoint Components
    /// </summary>
    private List<WayPoint> mWayPointInstances;

    /// <summary>
    /// List of All Transform Points
    /// </summary>
    [HideInInspector]
    public List<Transform> WayPoints
    {
        get { return mWayPoints; }
        set { mWayPoints = value; }
    }

    /// <summary>
    /// Collect the way points from the children
    /// </summary>
    private void Awake()
    {
        // Both lists are filled in step, so an index into the instance list names the same point
        // as the transforms list until Reverse is called.
        mWayPoints = new List<Transform>();
        mWayPointInstances = new List<WayPoint>();

        Vector3 _previous = Vector3.zero;
        for(int i = 0; i < transform.childCount; i++)
        {
            WayPoint instance = transform.GetChild(i).GetComponent<WayPoint>();
            // A child is skipped when it sits at the same position as the child just before it,
            // unless that position is the world origin; children at the origin are always kept.
            if(instance.transform.position != _previous 
                && instance.transform.position != Vector3.zero)
            {
                mWayPoints.Add(instance.transform);
                mWayPointInstances.Add(instance);
            }
            else if(instance.transform.position ==  Vector3.zero)
            {
                mWayPoints.Add(instance.transform);
                mWayPointInstances.Add(instance);
            }
            // The comparison is only with the immediately preceding child, so equal positions that
            // are not adjacent are all kept.
            _previous = instance.transform.position;
        }
    }

    /// <summary>
    /// Get Instance of Selected Index
    /// </summary>
    public WayPoint GetInstance(int index_)
    {
        // Negative indexes are not caught here and throw; with no collected points, both this path
        // and the fallback throw.
        if(index_ < mWayPointInstances.Count)
        {
            return mWayPointInstances[index_];
        }
        
        // Out of range: fall back to the first point
        return mWayPointInstances[0];
    }

    /// <summary>
    /// Get a Random Selected point
    /// </summary>
    public WayPoint GetRandomInstance()
    {
        // The integer overload of Random.Range excludes the upper bound, so this picks from 0 to
        // Count - 1 and throws when the list is empty.
        return mWayPointInstances[Random.Range(0, mWayPointInstances.Count)];
    }

    /// <summary>
    /// Reverse WayPoints
    /// </summary>
    public void Reverse()
    {
        // Only the instance list is reversed; WayPoints keeps its original order, so the two no
        // longer line up by index afterwards.
        mWayPointInstances.Reverse();
    }

	// Use this for initialization
	void Start()
    {
	    	
	}
	
	// Update is called once per frame
	void Update() {	
	}
}
