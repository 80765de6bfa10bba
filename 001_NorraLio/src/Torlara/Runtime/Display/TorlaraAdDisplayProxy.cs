/*
 * Adds an AdDisplay to this object on wake-up, hands it the serialized visibility flag, then
 * forwards Enable and Disable calls to it.
 */
using UnityEngine;

namespace Torlara.Runtime.Display {
    public class TorlaraAdDisplayProxy : MonoBehaviour {
        [SerializeField]
        private bool visibleOnlyOnAdLoad;

        /// <summary>
        /// The object is switched off while the component is added so AdDisplay's Awake and
        /// OnEnable wait until the flag is set.
        /// </summary>
        private void Awake() {
            gameObject.SetActive(false);

            var adDisplay = gameObject.AddComponent<AdDisplay>();
            adDisplay.VisibleOnlyOnAdLoad = visibleOnlyOnAdLoad;

            gameObject.SetActive(true);
        }

        public bool VisibleOnlyOnAdLoad {
            get => visibleOnlyOnAdLoad;
            set => visibleOnlyOnAdLoad = value;
        }

        public void Enable() {
            if (gameObject.GetComponent<AdDisplay>() != null) {
                gameObject.GetComponent<AdDisplay>().Enable();
            }
        }

        public void Disable() {
            if (gameObject.GetComponent<AdDisplay>() != null) {
                gameObject.GetComponent<AdDisplay>().Disable();
            }
        }
    }
}
