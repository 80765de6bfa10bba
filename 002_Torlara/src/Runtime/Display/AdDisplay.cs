// SKELETON: signatures only; issue 8 writes the behaviour.
using UnityEngine;

namespace Torlara.Runtime.Display
{
    public class AdDisplay : MonoBehaviour
    {
        public bool VisibleOnlyOnAdLoad;
        public void Enable() { }
        public void Disable() { }
    }
}
