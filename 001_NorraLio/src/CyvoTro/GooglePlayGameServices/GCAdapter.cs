/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace CyvoTro.GooglePlayGameServices
{
    public class GCAdapter:MonoBehaviour
    {
    
    }
}
