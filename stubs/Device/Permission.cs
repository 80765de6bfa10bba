// Stand-in for the Android device's runtime permissions as the engine exposes them
// (UnityEngine.Android.Permission). A plain device: it holds no permission until the app asks
// for it, and its user grants each one asked for.
using System.Collections.Generic;

namespace UnityEngine.Android
{
    public struct Permission
    {
        static readonly HashSet<string> sGranted = new HashSet<string>();

        public static bool HasUserAuthorizedPermission(string permission) { return sGranted.Contains(permission); }

        public static void RequestUserPermission(string permission) { sGranted.Add(permission); }
    }
}
