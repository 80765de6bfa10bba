/*
 * Limits UI hits on this element to the shape of its PolygonCollider2D. The screen point is mapped
 * into the RectTransform, then to world space, and accepted only where the collider overlaps it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonRectAreaUITest : MonoBehaviour, ICanvasRaycastFilter {

    RectTransform mRectTransform;
    PolygonCollider2D mPlyCollider2D;
    Vector2 localPoint;
	
	void Start()
    {
        mRectTransform = GetComponent<RectTransform>();
        mPlyCollider2D = GetComponent<PolygonCollider2D>();
	}

    void Update()
    {
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no collider, including before Start runs, the whole rectangle accepts hits.
        if (mPlyCollider2D == null)
        {
            return true;
        }

        RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTransform, sp, eventCamera, out localPoint);

        if (mPlyCollider2D.OverlapPoint(mRectTransform.TransformPoint(localPoint)))
        {
            return true;
        }

        return false;
    }

}
