// Stand-in for the Pokkt ad SDK: a plain ad service. Init reports ready, an ad for a screen is
// available once it has been cached, and showing an available ad raises displayed, completed,
// gratified and then closed, in that order. No video is played.
using System;
using System.Collections.Generic;

namespace Pokkt
{
    public class PokktConfig
    {
        public string ApplicationId { get; set; }
        public string SecurityKey { get; set; }
        public string ThirdPartyUserId { get; set; }
    }

    public class AdConfig
    {
        public string ScreenName { get; set; }
        public bool IsRewarded { get; set; }
        public int DefaultSkipTime { get; set; }
        public bool ShouldAllowSkip { get; set; }
        public bool ShouldAllowMute { get; set; }
        public bool ShouldConfirmSkip { get; set; }
        public string SkipConfirmMessage { get; set; }
        public string SkipConfirmYesLabel { get; set; }
        public string SkipConfirmNoLabel { get; set; }
        public string SkipTimerMessage { get; set; }
        public string IncentiveMessage { get; set; }
    }

    public class PokktEventDispatcher
    {
        public event Action<bool> PokktInitialisedEvent;
        public event Action<AdConfig, bool> AdAvailabilityEvent;
        public event Action<AdConfig, float> AdCachingCompletedEvent;
        public event Action<AdConfig, string> AdCachingFailedEvent;
        public event Action<AdConfig> AdDisplayedEvent;
        public event Action<AdConfig> AdSkippedEvent;
        public event Action<AdConfig> AdCompletedEvent;
        public event Action<AdConfig, bool> AdClosedEvent;
        public event Action<AdConfig, float> AdGratifiedEvent;

        internal void Initialised(bool ready) { PokktInitialisedEvent?.Invoke(ready); }
        internal void Availability(AdConfig c, bool available) { AdAvailabilityEvent?.Invoke(c, available); }
        internal void Cached(AdConfig c) { AdCachingCompletedEvent?.Invoke(c, 0f); }
        internal void CachingFailed(AdConfig c, string message) { AdCachingFailedEvent?.Invoke(c, message); }

        internal void Shown(AdConfig c)
        {
            AdDisplayedEvent?.Invoke(c);
            AdCompletedEvent?.Invoke(c);
            if (c.IsRewarded) AdGratifiedEvent?.Invoke(c, 1f);
            AdClosedEvent?.Invoke(c, false);
        }
    }

    public static class PokktManager
    {
        static readonly HashSet<string> sCached = new HashSet<string>();
        static bool sInitialised;

        public static PokktEventDispatcher Dispatcher { get; private set; } = new PokktEventDispatcher();

        public static void InitPokkt(PokktConfig config)
        {
            sInitialised = config != null && !string.IsNullOrEmpty(config.ApplicationId);
            Dispatcher.Initialised(sInitialised);
        }

        public static void CacheAd(AdConfig adConfig)
        {
            if (!sInitialised) { Dispatcher.CachingFailed(adConfig, "Pokkt is not initialised"); return; }
            sCached.Add(adConfig.ScreenName);
            Dispatcher.Cached(adConfig);
        }

        public static void CheckAdAvailability(AdConfig adConfig)
        {
            Dispatcher.Availability(adConfig, sCached.Contains(adConfig.ScreenName));
        }

        public static void ShowAd(AdConfig adConfig)
        {
            if (sCached.Contains(adConfig.ScreenName)) Dispatcher.Shown(adConfig);
        }

        public static void ExportLog() { }
    }
}
