// Stand-in for the Pokkt ad SDK: a plain ad service. The SDK answers the game on the next frame,
// as the device's messages arrive in Unity. Init reports ready when the config names an
// application; CacheAd makes one ad available (any screen may show it); showing it uses it up and
// raises displayed, completed, gratified (rewarded ads only) and closed, in that order. No video
// is played. A fresh engine is a fresh run of the game: nothing initialised, cached or listened to.
using System;
using UnityStandIn;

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
        internal void Displayed(AdConfig c) { AdDisplayedEvent?.Invoke(c); }
        internal void Completed(AdConfig c) { AdCompletedEvent?.Invoke(c); }
        internal void Gratified(AdConfig c) { AdGratifiedEvent?.Invoke(c, 1f); }
        internal void Closed(AdConfig c) { AdClosedEvent?.Invoke(c, false); }
    }

    public static class PokktManager
    {
        static bool sInitialised;
        static bool sAdCached;

        static PokktManager()
        {
            Engine.Resetting += () =>
            {
                sInitialised = sAdCached = false;
                Dispatcher = new PokktEventDispatcher();
            };
        }

        public static PokktEventDispatcher Dispatcher { get; private set; } = new PokktEventDispatcher();

        public static void InitPokkt(PokktConfig config)
        {
            bool ready = config != null && !string.IsNullOrEmpty(config.ApplicationId);
            Engine.Answer(() =>
            {
                sInitialised = ready;
                Dispatcher.Initialised(ready);
            });
        }

        public static void CacheAd(AdConfig adConfig)
        {
            Engine.Answer(() =>
            {
                if (!sInitialised)
                {
                    Dispatcher.CachingFailed(adConfig, "Pokkt is not initialised");
                    return;
                }
                sAdCached = true;
                Dispatcher.Cached(adConfig);
            });
        }

        public static void CheckAdAvailability(AdConfig adConfig)
        {
            Engine.Answer(() => Dispatcher.Availability(adConfig, sAdCached));
        }

        /// <summary>Plays the cached ad; without one nothing is shown and nothing is raised.</summary>
        public static void ShowAd(AdConfig adConfig)
        {
            if (!sAdCached) return;
            sAdCached = false;
            Engine.Answer(() => Dispatcher.Displayed(adConfig));
            Engine.Answer(() => Dispatcher.Completed(adConfig));
            if (adConfig.IsRewarded) Engine.Answer(() => Dispatcher.Gratified(adConfig));
            Engine.Answer(() => Dispatcher.Closed(adConfig));
        }

        public static void ExportLog() { }
    }
}
