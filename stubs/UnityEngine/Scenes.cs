// Stand-in for the Unity engine: scenes (UnityEngine.SceneManagement) loaded over frames,
// AsyncOperation, WWW over HttpClient, and asset bundles in a plain form of the stand-in's own.
// A bundle file here is JSON text naming its assets and scenes; the manifest bundle also lists
// every bundle with its hash and direct dependencies:
//   {"assets":["a.prefab"],"scenes":["Assets/X.unity"],"bundles":{"b":{"hash":"..","dependencies":["c"]}}}
// An asset may also carry the components of its prefab and their values, in the form
// Serialization.cs reads: {"name":"a.prefab","components":{"SomeDBInfo":{"field":value}}}.
// The setting UNITY_HOST_MAP ("host=127.0.0.1:port;other=127.0.0.1:port") points hosts the code
// names at this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int mHandle;
        internal string mName;

        public string name { get { return mName; } }
        internal bool IsValid() { return mHandle != 0; }
    }

    public static class SceneManager
    {
        static readonly List<Scene> sLoaded = new List<Scene>();
        static readonly List<AsyncOperation> sPending = new List<AsyncOperation>();
        static Scene sActive;
        static int sNextHandle = 1;

        internal static readonly Scene PersistentScene = new Scene { mHandle = -1, mName = "DontDestroyOnLoad" };

        internal static void Reset(string firstScene)
        {
            sLoaded.Clear();
            sPending.Clear();
            sActive = Open(firstScene);
        }

        static Scene Open(string name)
        {
            Scene s = new Scene { mHandle = sNextHandle++, mName = name };
            sLoaded.Add(s);
            return s;
        }

        public static Scene GetActiveScene() { return sActive; }

        /// <summary>
        /// Unity finishes this load in the next frame; here it joins the queue of async operations
        /// and waits several ticks behind any pending ones. The scene takes the index digits as its
        /// name.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadSceneAsync(sceneBuildIndex.ToString(), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.mActivate = () => Activate(sceneName, mode);
            sPending.Add(op);
            return op;
        }

        public static bool UnloadScene(string sceneName)
        {
            int i = sLoaded.FindIndex(s => s.mName == sceneName);
            if (i < 0) return false;
            Scene scene = sLoaded[i];
            sLoaded.RemoveAt(i);
            DestroyRoots(scene.mHandle);
            if (sActive.mHandle == scene.mHandle) sActive = sLoaded.Count > 0 ? sLoaded[0] : default(Scene);
            return true;
        }

        /// <summary>Queued behind the loads already pending, as the engine runs scene operations in order.</summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            AsyncOperation op = new AsyncOperation();
            op.mActivate = () => UnloadScene(scene.name);
            sPending.Add(op);
            return op;
        }

        static void DestroyRoots(int handle)
        {
            foreach (GameObject go in Engine.AllGameObjects().Where(g => g.mScene.mHandle == handle && g.transform.parent == null))
                Engine.DestroyNow(go);
        }

        static void Activate(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene s in sLoaded.ToArray()) DestroyRoots(s.mHandle);
                sLoaded.Clear();
            }
            Scene scene = Open(sceneName);
            Scene previous = sActive;
            sActive = scene;
            if (mode == LoadSceneMode.Additive && previous.IsValid() && sLoaded.Any(s => s.mHandle == previous.mHandle)) sActive = previous;
        }

        /// <summary>Each frame a pending load moves on by a step; it activates once allowed and at 0.9.</summary>
        internal static void Tick()
        {
            foreach (AsyncOperation op in sPending.ToArray())
            {
                if (op.mProgress < 0.9f) op.mProgress = Math.Min(0.9f, op.mProgress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    sPending.Remove(op);
                    op.mActivate();
                    op.mProgress = 1f;
                    op.mDone = true;
                }
            }
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction, IWait
    {
        internal float mProgress;
        internal bool mDone;
        internal Action mActivate;

        public bool isDone { get { return mDone; } }
        public float progress { get { return mProgress; } }
        /// <summary>
        /// Stored but never read in this stub; Unity uses it to order pending async operations.
        /// </summary>
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        bool IWait.KeepWaiting { get { return !mDone; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public struct Hash128
    {
        internal string mValue;

        public static Hash128 Parse(string hashString) { return new Hash128 { mValue = hashString }; }
        public override string ToString() { return mValue ?? "00000000000000000000000000000000"; }
    }

    /// <summary>The bundle cache: a folder under persistentDataPath keyed by URL and hash or version.</summary>
    public static class Caching
    {
        internal static string Folder { get { return Path.Combine(Application.persistentDataPath, "BundleCache"); } }

        public static bool ready { get { return true; } }

        public static bool CleanCache()
        {
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
            return true;
        }

        internal static string PathFor(string url, string version)
        {
            string key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(url + "#" + version)));
            return Path.Combine(Folder, key);
        }
    }

    public class AssetBundleManifest : Object
    {
        internal Dictionary<string, (string hash, string[] dependencies)> mBundles = new Dictionary<string, (string, string[])>();

        public string[] GetAllAssetBundles() { return mBundles.Keys.ToArray(); }
        public Hash128 GetAssetBundleHash(string assetBundleName) { return Hash128.Parse(mBundles.TryGetValue(assetBundleName, out var b) ? b.hash : null); }
        public string[] GetDirectDependencies(string assetBundleName) { return mBundles.TryGetValue(assetBundleName, out var b) ? b.dependencies : new string[0]; }
    }

    public class AssetBundle : Object
    {
        JsonElement[] mAssets = new JsonElement[0];
        string[] mScenes = new string[0];
        AssetBundleManifest mManifest;

        /// <summary>Reads a bundle file of the stand-in's own form; null when the bytes are not one.</summary>
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(binary))
                {
                    JsonElement root = doc.RootElement;
                    AssetBundle bundle = new AssetBundle();
                    if (root.TryGetProperty("assets", out JsonElement assets)) bundle.mAssets = assets.EnumerateArray().Select(a => a.Clone()).ToArray();
                    if (root.TryGetProperty("scenes", out JsonElement scenes)) bundle.mScenes = scenes.EnumerateArray().Select(a => a.GetString()).ToArray();
                    if (root.TryGetProperty("bundles", out JsonElement bundles))
                    {
                        bundle.mManifest = new AssetBundleManifest { name = "AssetBundleManifest" };
                        foreach (JsonProperty p in bundles.EnumerateObject())
                        {
                            string hash = p.Value.TryGetProperty("hash", out JsonElement h) ? h.GetString() : null;
                            string[] deps = p.Value.TryGetProperty("dependencies", out JsonElement d) ? d.EnumerateArray().Select(x => x.GetString()).ToArray() : new string[0];
                            bundle.mManifest.mBundles[p.Name] = (hash, deps);
                        }
                    }
                    return bundle;
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public string[] GetAllAssetNames() { return mAssets.Select(Serialized.NameOf).ToArray(); }
        public string[] GetAllScenePaths() { return mScenes.ToArray(); }

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

        /// <summary>The manifest asset is the manifest; any other named asset is a prefab of that name with the components its entry lists.</summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object asset = null;
            if (mManifest != null && name == "AssetBundleManifest") asset = mManifest;
            else
                foreach (JsonElement a in mAssets)
                {
                    string assetName = Serialized.NameOf(a);
                    if (!string.Equals(Path.GetFileNameWithoutExtension(assetName), name, StringComparison.OrdinalIgnoreCase) && !string.Equals(assetName, name, StringComparison.OrdinalIgnoreCase)) continue;
                    asset = Serialized.Prefab(a);
                    break;
                }
            if (asset != null && !type.IsInstanceOfType(asset)) asset = null;
            // The request is already done when it is returned; Unity's completes on a later frame.
            return new AssetBundleRequest { asset = asset, mProgress = 1f, mDone = true };
        }

        /// <summary>
        /// The flag is ignored, so prefabs already loaded stay as they are; Unity destroys them
        /// when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { mDestroyed = true; }
    }

    /// <summary>An HTTP GET over HttpClient, polled by the game as a coroutine wait.</summary>
    public class WWW : IEnumerator, IWait, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly Task mTask;
        byte[] mBytes;
        string mError;
        volatile bool mDone;
        string mCachePath;

        public WWW(string url) : this(url, null) { }

        WWW(string url, string cachePath)
        {
            mCachePath = cachePath;
            if (cachePath != null && File.Exists(cachePath))
            {
                mBytes = File.ReadAllBytes(cachePath);
                mDone = true;
                return;
            }
            mTask = Fetch(MapHost(url));
        }

        /// <summary>Points a host named in UNITY_HOST_MAP at the address given for it.</summary>
        internal static string MapHost(string url)
        {
            string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return url;
            foreach (string entry in map.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = entry.Split('=', 2);
                if (kv.Length == 2 && string.Equals(kv[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                    return "http://" + kv[1].Trim() + uri.PathAndQuery;
            }
            return url;
        }

        async Task Fetch(string url)
        {
            try
            {
                using (HttpResponseMessage response = await sClient.GetAsync(url))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else
                    {
                        mBytes = body;
                        if (mCachePath != null)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(mCachePath));
                            File.WriteAllBytes(mCachePath, body);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                mError = e.GetBaseException().Message;
            }
            mDone = true;
        }

        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, Caching.PathFor(url, hash.ToString())); }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, Caching.PathFor(url, version.ToString())); }

        public bool isDone { get { return mDone; } }
        /// <summary>
        /// Fixed at 0.5 until the download ends in this stub; Unity's reports the fraction
        /// received.
        /// </summary>
        public float progress { get { return mDone ? 1f : 0.5f; } }
        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mDone && mBytes != null ? mBytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Stored but never read here; Unity uses it for the priority of decoding the bundle.
        /// </summary>
        public ThreadPriority threadPriority { get; set; }

        /// <summary>The downloaded bundle, read once: every caller gets the same bundle.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (ReferenceEquals(mAssetBundle, null) && mDone && mBytes != null) mAssetBundle = AssetBundle.LoadFromMemory(mBytes);
                return mAssetBundle;
            }
        }

        AssetBundle mAssetBundle;

        /// <summary>
        /// Does nothing here; Unity's Dispose stops a download in progress and frees its data.
        /// </summary>
        public void Dispose() { }

        bool IWait.KeepWaiting { get { return !mDone; } }
        object IEnumerator.Current { get { return null; } }
        bool IEnumerator.MoveNext() { return !mDone; }
        void IEnumerator.Reset() { }
    }
}
