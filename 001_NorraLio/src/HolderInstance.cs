/*
 * Holds a serialized holder type plus a local position and rotation, all exposed read-only.
 * StartAnimation and StopAnimation set the animator's HavingBriefcase bool to true and false, but
 * only for the Briefcase type. Every other type, listed or not, leaves the animator untouched.
 */
using UnityEngine;

public class HolderInstance : MonoBehaviour 
{
    [SerializeField]
    private MissionManager.HolderType _HolderType; // Briefcase // Gun // Coconut
    /// <summary>
    /// The local position and rotation are set in the editor and readable only through the
    /// properties below.
    /// </summary>
    [SerializeField]
    private Vector3 localPosition;
    [SerializeField]
    private Vector3 localRotation;

    public MissionManager.HolderType HolderType 
    { 
        get { return _HolderType; }
    }

    public Vector3 LocalPosition 
    { 
        get { return localPosition; }
    }
    public Vector3 LocalRotation
    {
        get { return localRotation; }
    }

    // Use this for initialization
    void Start () {
        
    }

    public void StartAnimation(Animator animator_)
    {
        // The parameter hash is recomputed from the name on each call.
        switch(_HolderType)
        {
            case MissionManager.HolderType.Briefcase:

                animator_.SetBool(Animator.StringToHash("HavingBriefcase"), true);

                break;

            case MissionManager.HolderType.Coconut:

                break;

            case MissionManager.HolderType.Gun:

                break;

            case MissionManager.HolderType.Knife:

                break;

            case MissionManager.HolderType.Mobile:

                break;

            case MissionManager.HolderType.Newspaper:

                break;
        }
    }

    /// <summary>
    /// Mirrors StartAnimation, so calling Start and then Stop leaves HavingBriefcase false.
    /// </summary>
    public void StopAnimation(Animator animator_)
    {
        switch (_HolderType)
        {
            case MissionManager.HolderType.Briefcase:

                animator_.SetBool(Animator.StringToHash("HavingBriefcase"), false);

                break;

            case MissionManager.HolderType.Coconut:

                break;

            case MissionManager.HolderType.Gun:

                break;

            case MissionManager.HolderType.Knife:

                break;

            case MissionManager.HolderType.Mobile:

                break;

            case MissionManager.HolderType.Newspaper:

                break;
        }
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
