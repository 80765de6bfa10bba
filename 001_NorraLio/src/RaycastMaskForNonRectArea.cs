using UnityEngine;

/// <summary>
/// Use this component if picking has to be restricted to non-rectangular area of Image; otherwise, use GraphicsRaycastFilter
/// </summary>
public class RaycastMaskForNonRectArea : MonoBehaviour, ICanvasRaycastFilter
{
    RectTransform mRectTransform;
    PolygonCollider2D mPlyCollider2D;

    /// <summary>
    /// With no collider every point is accepted; otherwise only screen points inside the collider
    /// pass.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (mPlyCollider2D == null)
            return true;

        Vector2 local;

        // The local point is computed but the test below uses the raw screen point, so the
        // collider must be laid out in screen coordinates.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTransform, sp, eventCamera, out local);

        if (mPlyCollider2D.OverlapPoint(sp))
            return true;

        return false;
    }

    void Start()
    {
        mRectTransform = GetComponent<RectTransform>();
        mPlyCollider2D = GetComponent<PolygonCollider2D>();
    }

}
