/*
 * Stores a bone type and a list of local position and rotation entries, each keyed by
 * MissionManager.HolderType, so the right offset can be looked up for a given holder.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalTransform : MonoBehaviour
{
    [SerializeField]
    private Bones.BoneType _BoneType;

    [SerializeField]
    private List<Transforms> _LocalTransforms;

    [System.Serializable]
    public class Transforms
    {
        public MissionManager.HolderType holderType;
        public Vector3 localPosition;
        public Vector3 localRotation;
    }

    public Bones.BoneType BoneType
    {
        get
        {
            return _BoneType;
        }
        set
        {
            _BoneType = value;
        }
    }

    /// <summary>
    /// Returns the first entry whose holder type matches, so later duplicates are never returned.
    /// Returns null when nothing matches, and callers must handle that.
    /// </summary>
    public Transforms GetTransform(MissionManager.HolderType holerType_)
    {
        foreach (Transforms transform in _LocalTransforms)
        {
            if (transform.holderType == holerType_)
                return transform;
        }
        return null;
    }

    // Use this for initialization
    void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}
}
