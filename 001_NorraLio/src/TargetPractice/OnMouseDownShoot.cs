/*
 * Forwards a click released over this collider to the parent TargetCutout's OnKill, passing the
 * serialized _IsHead flag.
 */
using UnityEngine;

namespace TargetPractice
{
    public class OnMouseDownShoot : MonoBehaviour
    {
        [SerializeField]
        private bool _IsHead;

        void Start()
        {

        }

        void Update()
        {
        }

        private void OnMouseUpAsButton()
        {
            GetComponentInParent<TargetCutout>().OnKill(_IsHead);
        }
    }
}
