using UnityEngine;

namespace Torlara.Runtime.Display
{
    /// <summary>
    /// Shows or hides the ad on its object's renderer. VisibleOnlyOnAdLoad is read when it wakes:
    /// set, the display starts hidden until Enable shows it.
    /// </summary>
    public class AdDisplay : MonoBehaviour
    {
        public bool VisibleOnlyOnAdLoad;

        private Renderer mRenderer;

        void Awake()
        {
            mRenderer = GetComponent<Renderer>();
            if (VisibleOnlyOnAdLoad)
                Disable();
        }

        public void Enable()
        {
            SetVisible(true);
        }

        public void Disable()
        {
            SetVisible(false);
        }

        /// <summary>
        /// Does nothing when the object has no renderer.
        /// </summary>
        private void SetVisible(bool visible)
        {
            if (mRenderer != null)
                mRenderer.enabled = visible;
        }
    }
}
