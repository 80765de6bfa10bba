// Stand-in for the Heyzap ads SDK (Heyzap.HeyzapAds, Heyzap.HZInterstitialAd): a plain
// interstitial ad service. Once started, a fetch loads an ad and reports it available; showing a
// loaded ad reports show and then hide, and the ad is used up. No ad is drawn. A fresh engine is
// a fresh run of the game: not started, nothing loaded or listened to.
using UnityStandIn;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool sStarted;

        static HeyzapAds() { Engine.Resetting += () => sStarted = false; }

        public static void Start(string publisher_id, int options) { sStarted = true; }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        static AdDisplayListener sListener;
        static bool sLoaded;

        static HZInterstitialAd() { Engine.Resetting += () => { sListener = null; sLoaded = false; }; }

        public static void SetDisplayListener(AdDisplayListener listener) { sListener = listener; }

        public static void Fetch()
        {
            sLoaded = HeyzapAds.sStarted;
            Tell(sLoaded ? "available" : "fetch_failed");
        }

        public static bool IsAvailable() { return sLoaded; }

        public static void Show()
        {
            if (!sLoaded) { Tell("failed"); return; }
            sLoaded = false;
            Tell("show");
            Tell("hide");
        }

        static void Tell(string state)
        {
            if (sListener != null) sListener(state, "default");
        }
    }
}
