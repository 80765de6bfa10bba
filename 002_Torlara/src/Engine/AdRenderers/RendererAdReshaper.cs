/*
 * Keeps an object's scale locked to a ratio given by proportions, in edit mode as well as play
 * mode. On each Update it finds the first axis whose local scale changed since the previous frame
 * and recomputes the other two axes from that one. While it reads and writes the scale, it briefly
 * detaches the object from its parent. It skips any result that contains NaN.
 */
using UnityEngine;

namespace Torlara.Engine.AdRenderers
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    internal class RendererAdReshaper : MonoBehaviour
    {
        /// <summary>
        /// All zeros until SetProportions is called; the resulting divisions by zero produce NaN,
        /// so Update then leaves the scale unchanged.
        /// </summary>
        private Vector3 proportions;
        private Vector3 lastScale;

        internal void SetProportions(Vector3 proportions)
        {
            this.proportions = proportions;
            // Applies the new ratio immediately instead of waiting for the next frame.
            Update();
        }

        void OnEnable()
        {
            lastScale = transform.localScale;
        }

        void OnDisable()
        {
            // Turns the component back on whenever it is disabled, so the scale stays locked.
            enabled = true;
        }

        void Update()
        {
            Vector3 scale = transform.localScale;

            Transform parent = transform.parent;
            // Unparenting keeps the world transform, so the values read next include the parent's
            // scale; reattaching afterwards converts the written scale back under the parent.
            transform.parent = null;

            float newScaleX = transform.localScale.x;
            float newScaleY = transform.localScale.y;
            float newScaleZ = transform.localScale.z;

            // Only the first changed axis is used, in x, y, z order. For example, with proportions
            // (2,1,1) and x changed to 4, the fraction is 2, so y and z become 2.
            if (lastScale.x != scale.x)
                ScaleWithProportions(proportions, 'x', newScaleX, out newScaleY, out newScaleZ);
            else if (lastScale.y != scale.y)
                ScaleWithProportions(proportions, 'y', newScaleY, out newScaleX, out newScaleZ);
            else if (lastScale.z != scale.z)
                ScaleWithProportions(proportions, 'z', newScaleZ, out newScaleX, out newScaleY);

            // Covers the case where no axis changed but the ratio does not hold, such as right
            // after SetProportions; z is then used as the reference axis.
            if (CheckForProportions(proportions, newScaleX, newScaleY, newScaleZ).IsFalse())
                ScaleWithProportions(proportions, 'z', newScaleZ, out newScaleX, out newScaleY);

            if (float.IsNaN(newScaleX).IsFalse() && float.IsNaN(newScaleY).IsFalse() && float.IsNaN(newScaleZ).IsFalse())
                transform.localScale = new Vector3(newScaleX, newScaleY, newScaleZ);

            if (parent.IsNotNull())
                transform.parent = parent;

            // Stores the local scale read before unparenting, which is what the next frame
            // compares against.
            lastScale = scale;
        }

        private bool CheckForProportions(Vector3 proportions, float v1, float v2, float v3)
        {
            if (Mathf.Approximately(v2 / v1, proportions.y / proportions.x))
                if (Mathf.Approximately(v3 / v1, proportions.z / proportions.x))
                    return true;

            return false;

        }

        private void ScaleWithProportions(Vector3 proportions, char updated, float value, out float newValue1, out float newValue2)
        {
            float fraction = 0f;
            if (updated.Equals('x'))
            {
                fraction = value / proportions.x;
                newValue1 = proportions.y * fraction;
                newValue2 = proportions.z * fraction;
            }
            else if (updated.Equals('y'))
            {
                fraction = value / proportions.y;
                newValue1 = proportions.x * fraction;
                newValue2 = proportions.z * fraction;
            }
            else if (updated.Equals('z'))
            {
                fraction = value / proportions.z;
                newValue1 = proportions.x * fraction;
                newValue2 = proportions.y * fraction;
            }
            else
                newValue1 = newValue2 = 0f;
        }
    }
}
