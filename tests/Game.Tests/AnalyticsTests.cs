/*
 * Logs events through CommonAnalyticAdapter and checks the last entry that both the Unity
 * Analytics and Flurry recorders hold. Unity keeps the value objects as given, while Flurry
 * receives every parameter as a string.
 */
using System.Collections.Generic;
using FlurrySDK;
using UnityEngine.Analytics;
using Xunit;

namespace Game.Tests
{
    /// <summary>Analytics: CommonAnalyticAdapter sends each event to Unity Analytics and to Flurry through FlurryAdapter.</summary>
    public class AnalyticsTests : Scene
    {
        [Fact]
        public void AnEventReachesUnityAnalyticsAndFlurry()
        {
            Add<UnityAnalyticAdapter>();
            Add<FlurryAdapter>();
            CommonAnalyticAdapter analytics = Add<CommonAnalyticAdapter>();

            analytics.LogEventWithParams("MH PP Daily Bonus", new Dictionary<string, object> { { "Day", 2 }, { "Consecutive", true } });
            Assert.Equal("MH PP Daily Bonus", Analytics.Events[^1].name);
            Assert.Equal(2, Analytics.Events[^1].data["Day"]);
            Assert.Equal("MH PP Daily Bonus", Flurry.Events[^1].name);
            // The int 2 reaches Flurry as "2" and true as "True", the way .NET writes a bool as
            // text.
            Assert.Equal("2", Flurry.Events[^1].parameters["Day"]);
            Assert.Equal("True", Flurry.Events[^1].parameters["Consecutive"]);

            // A null dictionary must not throw, and the event name still reaches both recorders.
            analytics.LogEventWithParams("MH PP Daily Internet Check", null);
            Assert.Equal("MH PP Daily Internet Check", Analytics.Events[^1].name);
            Assert.Equal("MH PP Daily Internet Check", Flurry.Events[^1].name);
        }
    }
}
