using System;
using System.IO;
using StandInServers;
using Torlara.Device;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The ad network chosen from the ad-configuration server, and Torlara started for it.</summary>
    public class AdNetworkTests : Scene
    {
        /// <summary>
        /// Last launch chose the other network; the server now flags <paramref name="chosen"/> "on".
        /// Runs AdNetworkServerAdapter until it stores its choice, then TorlaraInitialization.
        /// </summary>
        string ChooseAndStart(string chosen, string other)
        {
            string root = Path.Combine(DataPath, "server");
            Directory.CreateDirectory(root);
            // Keyed by app id and platform, with status 200 and a provider list that puts the
            // "off" network first, so picking by position alone would return the wrong name.
            File.WriteAllText(Path.Combine(root, "ads.json"), "{\"com.norralio.game\":{\"android\":{\"status\":200,\"json\":{\"scenes\":[{\"objects\":[{\"adproviders\":["
                + "{\"adProviderId\":\"" + other + "\",\"flag\":\"off\"},{\"adProviderId\":\"" + chosen + "\",\"flag\":\"on\"}]}]}]}}}}");
            // The binding is static, so clearing it keeps one test's device from carrying into the
            // next test's NotNull or Null check.
            DeviceInfoBase.binding = null;
            // Seeding the other network gives the wait loop a change to watch for.
            SavedData.StoreData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK, other);
            using (StandInServer server = new StandInServer(root))
            {
                Environment.SetEnvironmentVariable("UNITY_HOST_MAP", server.HostMap("ads.example"));
                try
                {
                    FromStart<AdNetworkServerAdapter>();
                    // At most 500 frames with 10 ms sleeps, about 5 s of real time; if the request
                    // never lands, the other network is returned and the Equal fails.
                    for (int i = 0; i < 500 && SavedData.GetData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK) == other; i++)
                    {
                        Engine.Frame();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                finally { Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null); }
            }
            // Runs after the server is disposed and reads only the stored choice.
            Add<TorlaraInitialization>();
            Engine.Frame();
            Assert.Empty(Engine.Exceptions);
            return SavedData.GetData(SavedData.STR_PREF.PREF_CURRENT_ADNETWORK);
        }

        [Fact]
        public void GreedyFlaggedOnIsStoredAndTorlaraStaysUnstarted()
        {
            Assert.Equal("Greedy", ChooseAndStart("Greedy", "Torlara"));
            Assert.Null(DeviceInfoBase.binding);
        }

        [Fact]
        public void TorlaraFlaggedOnIsStoredAndStartsWithTheDeviceRead()
        {
            Assert.Equal("Torlara", ChooseAndStart("Torlara", "Greedy"));
            // Language, platform version and unique id must all be read from the engine's device
            // info.
            DeviceInfoBase device = DeviceInfoBase.binding;
            Assert.NotNull(device);
            Assert.False(string.IsNullOrEmpty(device.language));
            Assert.False(string.IsNullOrEmpty(device.platformVersion));
            Assert.False(string.IsNullOrEmpty(device.uniqueId));
        }
    }
}
