// Stand-in for the Flurry analytics SDK (FlurrySDK.Flurry): records the events sent once a
// session has been started with Build; before that an event is refused, as the SDK does. A fresh
// engine is a fresh run of the game: no session, no events.
using System.Collections.Generic;
using UnityStandIn;

namespace FlurrySDK
{
    public static class Flurry
    {
        public enum EventRecordStatus { FlurryEventFailed, FlurryEventRecorded }

        static bool sStarted;
        static readonly List<(string name, IDictionary<string, string> parameters)> sEvents = new List<(string, IDictionary<string, string>)>();

        static Flurry() { Engine.Resetting += () => { sStarted = false; sEvents.Clear(); }; }

        /// <summary>Every event recorded, in order.</summary>
        public static IList<(string name, IDictionary<string, string> parameters)> Events { get { return sEvents; } }

        public class Builder
        {
            public void Build(string apiKey) { sStarted = true; }
        }

        public static EventRecordStatus LogEvent(string eventId)
        {
            return LogEvent(eventId, null);
        }

        public static EventRecordStatus LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            if (!sStarted) return EventRecordStatus.FlurryEventFailed;
            sEvents.Add((eventId, parameters));
            return EventRecordStatus.FlurryEventRecorded;
        }
    }
}
