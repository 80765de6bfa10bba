using System;
using System.IO;
using System.Reflection;
using System.Threading;
using NorraLio.AssetBundles;
using StandInServers;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>Asset bundles: BundleManager, BundleDownloader, BundleBank and the Processes over the stand-in asset server.</summary>
    public class BundleTests : Scene
    {
        [Fact]
        public void BundlesLoadWithTheirDependenciesAndTheManifestIsKeptForOffline()
        {
            string root = Path.Combine(DataPath, "server"), folder = Path.Combine(root, "cdn", "AssetBundles", "Android");
            Serve(folder, "Android", "{\"bundles\":{\"level\":{\"hash\":\"1\",\"dependencies\":[\"shared\"]},\"shared\":{\"hash\":\"2\"}}}");
            Serve(folder, "level", "{\"assets\":[\"Level.prefab\"]}");
            // The game keeps the manifest's path in a static, fixed at first use as Unity's
            // persistentDataPath is; here each test has its own folder, so that one must exist.
            string manifestFile = (string)typeof(BundleManager).GetField("MANIFEST_FILE", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            bool madeFolder = !Directory.Exists(Path.GetDirectoryName(manifestFile));
            Directory.CreateDirectory(Path.GetDirectoryName(manifestFile));
            string url;
            BundleManager bundles;
            using (StandInServer server = new StandInServer(root))
            {
                url = "http://127.0.0.1:" + server.Port + "/AssetBundles";
                bundles = BundleManager.CreateInstance();
                bundles.Initialize(url);
                RunUntil(() => bundles.IsReady);
                Assert.True(File.Exists(manifestFile));

                // "shared" is not on the server yet: "level" loads but is not ready without it.
                Assert.Equal(2, bundles.DownloadAndLoadBundle("level"));
                RunUntil(() => bundles.Bank.IsLoaded("level") && bundles.Downloader.PendingCount == 0);
                Assert.False(bundles.IsBundleLoaded("level"));
                Serve(folder, "shared", "{\"assets\":[\"Shared.prefab\"]}");
                Assert.Equal(1, bundles.DownloadAndLoadBundle("level"));
                RunUntil(() => bundles.IsBundleLoaded("level"));
                NorraLio.Processes.BundleAssetLoadProcess asset = bundles.GetLoadAssetProcess("level", null);
                asset.Start();
                Assert.Equal("Level", asset.GetAsset<UnityEngine.GameObject>().name);

                // A second holder of "shared" keeps it loaded when "level" goes.
                bundles.Bank.AddReference("shared");
                bundles.UnloadBundle("level");
                Assert.False(bundles.Bank.IsLoaded("level"));
                Assert.True(bundles.Bank.IsLoaded("shared"));
                bundles.UnloadBundle("shared");
                Assert.False(bundles.Bank.IsLoaded("shared"));
            }

            // The next launch, with the server gone, uses the manifest kept from the last download.
            Engine.Reset("StartUp");
            bundles = BundleManager.CreateInstance();
            bundles.Initialize(url);
            RunUntil(() => bundles.IsReady);
            Assert.Equal(new[] { "shared" }, bundles.Manifest.GetDirectDependencies("level"));
            if (madeFolder) Directory.Delete(Path.GetDirectoryName(manifestFile), true);
        }

        static void Serve(string folder, string name, string json)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), json);
        }

        /// <summary>Runs frames, with real time passing for the downloads, until done holds.</summary>
        static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Engine.Frame();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }
    }
}
