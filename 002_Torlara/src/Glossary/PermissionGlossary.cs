/*
 * Lists the Android permissions the code requires; each call builds a new array, so a caller's
 * changes do not affect later calls.
 */
using UnityEngine;

namespace Torlara.Glossary
{
    internal class PermissionGlossary
    {
        internal static string[] GetRequiredPermissions()
        {
            return new string[]
            {
                "android.permission.INTERNET",
                "android.permission.ACCESS_NETWORK_STATE",
                "android.permission.ACCESS_WIFI_STATE"
            };
        }
    }
}
