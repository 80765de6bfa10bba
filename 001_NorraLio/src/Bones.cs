/*
 * Bone identifiers, nested in an otherwise empty component.
 */
using UnityEngine;

public class Bones : MonoBehaviour 
{
    public enum BoneType
    {
        RHand,
        LHand,
        HeadJ,
        RootJ,
    }
}
