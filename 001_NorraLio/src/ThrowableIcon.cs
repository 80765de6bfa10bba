/*
 * On its first Update, moves the icon over the parent Human's HeadJ in x and z while keeping its
 * own height. Clicking it sends the parent CrowdAI a banana throwable attack with zero damage and
 * no source.
 */
using UnityEngine;

public class ThrowableIcon : MonoBehaviour
{
    bool mOnlyOnce = true;

    // Use this for initialization
    void Start () 
    {
		
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(mOnlyOnce)
        {
            mOnlyOnce = false;

            // Positioning happens once in Update rather than in Start, and the mOnlyOnce flag
            // stops it repeating.
            Human human = gameObject.GetComponentInParent<Human>();
            transform.position = new Vector3(human.HeadJ.transform.position.x, transform.position.y, human.HeadJ.transform.position.z);
        }
    }

    void OnMouseDown()
    {
        gameObject.GetComponentInParent<CrowdAI>().ReceivedThrowableAttack(true, Throwable.ThrowableType.Banana, 0.0f, null);
    }
}
