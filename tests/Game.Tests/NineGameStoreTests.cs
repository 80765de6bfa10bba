/*
 * The first coin button sends exactly one pay request, whose JSON holds only the app name and the
 * coin product id.
 */
using System.Collections.Generic;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    /// <summary>The 9Game store: NineGameAdapter over the SDKUnityCore stand-in.</summary>
    public class NineGameStoreTests : Scene
    {
        [Fact]
        public void FirstCoinButtonHandsTheStoreTheAppAndProduct()
        {
            Add<NineGameAdapter>().OnFirstCoinButtonClicked();

            var request = JsonSerializer.Deserialize<Dictionary<string, string>>(Assert.Single(SDKUnityCore.PayRequests));
            // Equal compares sequences, so the keys must also appear in this order.
            Assert.Equal(new[] { "APP_NAME", "PRODUCT_ID" }, request.Keys);
            Assert.False(string.IsNullOrEmpty(request["APP_NAME"]));
            Assert.Equal("YOUR_PRODUCT_ID_COIN_1", request["PRODUCT_ID"]);
        }
    }
}
