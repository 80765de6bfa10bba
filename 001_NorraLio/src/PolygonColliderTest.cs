/*
 * Logs a message when the mouse is pressed over this object's collider.
 */
using UnityEngine;

public class PolygonColliderTest : MonoBehaviour
{
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void OnMouseDown()
    {
        Debug.Log("Selected");
    }
}
