// Stand-in for the Unity engine: what it tells of the device (system language, network
// reachability, location service). Here the device is this machine.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; }
        public float longitude { get; }
    }

    /// <summary>This machine has no location source: starting the service fails, so no fix comes.</summary>
    public class LocationService
    {
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get { return default(LocationInfo); } }
        public void Start() { status = LocationServiceStatus.Failed; }
    }

    static class DeviceState
    {
        /// <summary>The UI culture's language by its English name ("English (United States)" is English).</summary>
        internal static SystemLanguage Language()
        {
            string name = CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0];
            return Enum.TryParse(name, out SystemLanguage language) ? language : SystemLanguage.Unknown;
        }

        internal static string UniqueIdentifier()
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
        }
    }
}
