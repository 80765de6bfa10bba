using UnityEngine;

public class Arrow : MonoBehaviour
{
    private bool mOnlyOnce = true;

    /// <summary>
    /// Use this for initialization
    /// </summary>
	void Start()
    {
	}
	
	/// <summary>
    /// Update is called once per frame
    /// </summary>
	void Update()
    {
        if(mOnlyOnce)
        {
            mOnlyOnce = false;
            // This runs on the first frame rather than in Start, so the head joint is read after
            // the parent Human has set itself up.
            Human _human = gameObject.GetComponentInParent<Human>();
            // Only x and z follow the head; the marker keeps its own height.
            transform.position = new Vector3(_human.HeadJ.transform.position.x, transform.position.y, _human.HeadJ.transform.position.z);
        }		
	}

    /// <summary>
    /// OnMouseDown fires only when this object has a collider; the hit goes to the nearest CrowdAI
    /// above it.
    /// </summary>
    private void OnMouseDown()
    {
        gameObject.GetComponentInParent<CrowdAI>().ReceivedMeleeAttack();
    }
}
