/*
 * Holds fixed IP address strings grouped by region in nested classes, as static fields that can be
 * reassigned.
 */
using UnityEngine;

namespace Torlara.Glossary
{
    internal class IPGlossary
    {
        internal class India
        {
            internal static string bangalore = "203.0.113.1";
            internal static string mumbai = "203.0.113.2";
            internal static string chennai = "203.0.113.3";
            internal static string delhi = "203.0.113.4";
        }
    }
}
