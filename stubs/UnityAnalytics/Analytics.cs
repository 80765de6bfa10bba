// Stand-in for Unity Analytics (UnityEngine.Analytics): records the events it is sent, for the
// current run of the game (a fresh engine starts with none).
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        static readonly List<(string name, IDictionary<string, object> data)> sEvents = new List<(string, IDictionary<string, object>)>();

        static Analytics() { Engine.Resetting += () => sEvents.Clear(); }

        /// <summary>Every event and transaction sent, in order.</summary>
        public static IList<(string name, IDictionary<string, object> data)> Events { get { return sEvents; } }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            sEvents.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            sEvents.Add(("Transaction", new Dictionary<string, object> { { "productId", productId }, { "amount", amount }, { "currency", currency } }));
            return AnalyticsResult.Ok;
        }
    }
}
