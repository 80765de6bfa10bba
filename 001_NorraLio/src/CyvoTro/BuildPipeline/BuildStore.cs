/*
 * Defines a fixed set of distribution-store entries, each pairing a display name with a scripting
 * define symbol, and holds both in Unity-serialized fields. Every entry is built through the Name
 * and DefineSymbol setters, and the DefineSymbol setter adds DefinePrefix in front of the given
 * value. Because the constructor is private, code can only pick one of these static instances and
 * cannot create new entries.
 */
using UnityEngine;

namespace CyvoTro.BuildPipeline
{[System.Serializable]
    public sealed class BuildStore
    {
        /// <summary>
        /// Static fields initialize in the order they are written, so this prefix is set before any
        /// entry below runs its DefineSymbol setter. If it were moved below them, it would still be
        /// null at that point, and null + "APPSTORE" gives just "APPSTORE" with no prefix.
        /// </summary>
        public static readonly string DefinePrefix = "STORE_";

        /// <summary>
        /// The serialized fields hold the values that the properties read and write. _DefineSymbol
        /// keeps the prefixed form whenever it is set through DefineSymbol.
        /// </summary>
        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _DefineSymbol;

        /// <summary>
        /// The initializer goes through the setter, so this entry's DefineSymbol reads back as
        /// "STORE_APPSTORE", not "APPSTORE".
        /// </summary>
        public static readonly BuildStore AppStore = new BuildStore() {
            Name = "App Store",
            DefineSymbol = "APPSTORE"
        };

        public static readonly BuildStore PlayStore = new BuildStore() {
            Name = "Google Play Store",
            DefineSymbol = "PLAYSTORE"
        };

        public static readonly BuildStore Amazon = new BuildStore() {
            Name = "Amazon Appstore",
            DefineSymbol = "AMAZON"
        };

        public static readonly BuildStore Opera = new BuildStore() {
            Name = "Opera Mobile Store",
            DefineSymbol = "OPERA"
        };
        public static readonly BuildStore AppBazaar = new BuildStore() {
            Name = "App Bazaar",
            DefineSymbol = "APPBAZAAR"
        };
        public static readonly BuildStore Syska = new BuildStore() {
            Name = "Syska",
            DefineSymbol = "SYSKA"
        };
        public static readonly BuildStore AppsDaily = new BuildStore() {
            Name = "Apps Daily",
            DefineSymbol = "APPSDAILY"
        };
        public static readonly BuildStore SpeedFetch = new BuildStore() {
            Name = "Speed Fetch",
            DefineSymbol = "SPEEDFETCH"
        };
        public static readonly BuildStore Disney = new BuildStore() {
            Name = "Disney",
            DefineSymbol = "DISNEY"
        };
        public static readonly BuildStore NineGames = new BuildStore() {
            Name = "9 Games",
            DefineSymbol = "9GAMES"
        };
        public static readonly BuildStore Vodafone = new BuildStore() {
            Name = "Vodafone",
            DefineSymbol = "VODAFONE"
        };
        public static readonly BuildStore Cygnus = new BuildStore() {
            Name = "Cygnus",
            DefineSymbol = "CYGNUS"
        };
        public static readonly BuildStore OpenMobile = new BuildStore() {
            Name = "OpenMobile",
            DefineSymbol = "OPENMOBILE"
        };
        public static readonly BuildStore WinPhone8 = new BuildStore() {
            Name = "Windows Phone Store",
            DefineSymbol = "WINPHONE8"
        };
        public static readonly BuildStore WinStore = new BuildStore() {
            Name = "Windows Store",
            DefineSymbol = "WINSTORE"
        };
        public static readonly BuildStore GetJar = new BuildStore() {
            Name = "Get Jar",
            DefineSymbol = "GETJAR"
        };
        public static readonly BuildStore SlideMe = new BuildStore() {
            Name = "Slide Me",
            DefineSymbol = "SLIDEME"
        };
        public static readonly BuildStore MobanGo = new BuildStore() {
            Name = "Moban Go",
            DefineSymbol = "MOBANGO"
        };
        public static readonly BuildStore AmazonStore = new BuildStore() {
            Name = "Amazon",
            DefineSymbol = "AMAZONSTORE"
        };
        public static readonly BuildStore TelenorPakistan = new BuildStore() {
            Name = "Telenor Pakistan",
            DefineSymbol = "TELENORPAKISTAN"
        };
		public static readonly BuildStore OperatorBilling = new BuildStore() {
			Name = "Operator Billing",
			DefineSymbol = "OPERATORBILLING"
		};
        /// <summary>
        /// The initializer runs the same setter, so this entry's symbol becomes "STORE_NONE".
        /// </summary>
        public static readonly BuildStore Unknown = new BuildStore() {
            Name = "NONE",
            DefineSymbol = "NONE"
        };


        /// <summary>
        /// Only initializers inside this class can call this constructor, which keeps the set of
        /// entries fixed to the static fields above.
        /// </summary>
        private BuildStore()
        {

        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string DefineSymbol
        {
            get { return _DefineSymbol; }
            // The prefix is added on every set, so a value is not safe to copy back in. Reading
            // "STORE_X" and assigning it again stores "STORE_STORE_X".
            set { _DefineSymbol = DefinePrefix + value; }
        }

    }
}
