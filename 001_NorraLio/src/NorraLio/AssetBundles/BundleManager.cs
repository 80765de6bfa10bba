/*
 * Singleton MonoBehaviour that owns the asset bundle pipeline. Initialize builds a
 * BundleDownloader for the platform folder and starts the manifest download, Update polls the
 * downloader every frame, and the downloader calls back into cbDownloadManifestFinished and
 * cbDownloadBundleFinished. A manifest that downloads is saved to persistent storage and reused
 * when a later download fails. The manifest bundle seeds a BundleBank, then a coroutine loads the
 * AssetBundleManifest asset, after which IsReady turns true. The public methods walk the
 * manifest's direct dependencies recursively and use Manifest and Bank, which are null until the
 * manifest has arrived.
 */
using NorraLio.Processes;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using SceneManagement = UnityEngine.SceneManagement;

namespace NorraLio.AssetBundles
{
    public class BundleManager : MonoBehaviour
    {
        /// <summary>
        /// Offline copy of the last downloaded manifest bundle, kept in the persistent data folder.
        /// </summary>
        private static readonly string MANIFEST_FILE = Application.persistentDataPath + Path.DirectorySeparatorChar + MANIFEST_ASSET;
        private const string MANIFEST_ASSET = "AssetBundleManifest";

        private static BundleManager sInstance;

        private string mBaseURL;

        private AssetBundleManifest mManifest;
        private BundleDownloader mDownloader;
        private BundleBank mBank;

        #region Singleton

        public static BundleManager Instance { get { return sInstance; } }

        /// <summary>
        /// Creates a GameObject that survives scene loads, adds the manager to it and makes it the
        /// instance; any earlier instance is no longer referenced.
        /// </summary>
        public static BundleManager CreateInstance()
        {
            var mgrContainer = new GameObject("[" + typeof(BundleManager).Name + "]");
            sInstance = mgrContainer.AddComponent<BundleManager>();

            DontDestroyOnLoad(mgrContainer);

            return sInstance;
        }

        private void Start()
        {
            // A manager added any other way than through CreateInstance destroys its own
            // GameObject on its first frame.
            if (sInstance != this)
            {
                DestroyImmediate(gameObject);
            }
        }

        /// <summary>
        /// Only clears the static reference; the GameObject stays alive.
        /// </summary>
        public static void DestroyInstance()
        {
            sInstance = null;
        }

        #endregion

        #region properties
        /// <summary>
        /// True once LoadManifestAsync has read the manifest asset, which happens later than the
        /// Bank being created.
        /// </summary>
        public bool IsReady { get { return Manifest != null; } }

        public AssetBundleManifest Manifest { get { return mManifest; } }
        public BundleDownloader Downloader { get { return mDownloader; } }
        public BundleBank Bank { get { return mBank; } }

        /// <summary>
        /// With a base of B and platform P, BaseURL is B/ and BundleURL is B/P/.
        /// </summary>
        private string BaseURL { get { return mBaseURL + "/"; } }

        private string BundleURL { get { return BaseURL + Utility.GetPlatformName() + "/"; } }
        #endregion

        /// <summary>
        /// Must be called on the instance before the other API; the downloader is given the
        /// platform bundle folder.
        /// </summary>
        public void Initialize(string baseUrl_)
        {
            mBaseURL = baseUrl_;
            mDownloader = new BundleDownloader(BundleURL);
            Downloader.DownloadManifest();
        }

        #region monobehaviour control

        private void Update()
        {
            if (mDownloader != null)
            {
                mDownloader.Update();
            }
        }
        #endregion

        #region process callbacks
        /// <summary>
        /// Called by the downloader when the manifest download ends. On success the raw bytes
        /// overwrite the offline copy. On failure that copy is loaded instead, and only when
        /// neither is available is the error logged and the manager left not ready.
        /// </summary>
        public void cbDownloadManifestFinished(AssetBundle manifestBundle_, string error_, byte[] manifestBytes_)
        {
            AssetBundle bundle = null;
            if (string.IsNullOrEmpty(error_))
            {
                File.WriteAllBytes(MANIFEST_FILE, manifestBytes_);
                bundle = manifestBundle_;
            }
            else
            {
                Debug.Log("[BundleManager] Manifest Loading from: " + MANIFEST_FILE);
                if (File.Exists(MANIFEST_FILE))
                {
                    bundle = AssetBundle.LoadFromMemory(File.ReadAllBytes(MANIFEST_FILE));
                }
                else
                {
                    Debug.LogError("[BundleManager] " + error_);
                }
            }

            if(bundle != null)
            {
                mBank = new BundleBank(bundle);
                StartCoroutine(LoadManifestAsync());
            }
        }

        /// <summary>
        /// If caching is not ready, waits one end of frame, then loads the manifest asset out of
        /// the manifest bundle.
        /// </summary>
        private IEnumerator LoadManifestAsync()
        {
            if(!Caching.ready)
                yield return new WaitForEndOfFrame();

            AssetBundleRequest abr = Bank.ManifestBundle.LoadAssetAsync(MANIFEST_ASSET, typeof(AssetBundleManifest));
            yield return abr;
            mManifest = abr.asset as AssetBundleManifest;

            ManifestReady();
        }

        private void ManifestReady()
        {
        }

        /// <summary>
        /// Failed bundles are only logged, so they are never added to the Bank and IsBundleLoaded
        /// stays false for them.
        /// </summary>
        public void cbDownloadBundleFinished(string name_, AssetBundle assetBundle_, string error_)
        {
            if (!string.IsNullOrEmpty(error_))
            {
                Debug.LogError("[BundleManager] " + name_ + " : " + error_);
                return;
            }

            Bank.AddBundle(name_, assetBundle_);
        }
        #endregion

        #region public api
        public AssetBundle GetLoadedBundle(string bundleName_)
        {
            return Bank.GetBundle(bundleName_);
        }
        
        /// <summary>
        /// Requests every manifest bundle not yet in the Bank by its manifest hash and returns how
        /// many were requested; names already downloading are counted again, but the downloader
        /// does not start them twice.
        /// </summary>
        public int DownloadAndLoadAllBundles()
        {
            int count = 0;
            foreach (string bundle in Manifest.GetAllAssetBundles())
            {
                if (Bank.IsLoaded(bundle))
                    continue;

                Downloader.DownloadBundle(bundle, Manifest.GetAssetBundleHash(bundle));
                count++;
            }

            return count;
        }

        /// <summary>
        /// Recursively requests the bundle and, by default, its direct dependencies, all at the
        /// same priority. Each visit to a bundle not in the Bank adds one, so a dependency reached
        /// by two paths counts twice: if A depends on B and C and both depend on D, with nothing
        /// loaded, the result is 5.
        /// </summary>
        public int DownloadAndLoadBundle(string bundleName_, ThreadPriority priority_ = ThreadPriority.Normal, bool withDependancy_ = true)
        {
            int count = 0;
            if (!Bank.IsLoaded(bundleName_))
            {
                Downloader.DownloadBundle(bundleName_, Manifest.GetAssetBundleHash(bundleName_), priority_);
                count++;
            }

            if (withDependancy_)
            {
                foreach (var bundle in Manifest.GetDirectDependencies(bundleName_))
                {
                    count += DownloadAndLoadBundle(bundle, priority_, withDependancy_);
                }
            }
            

            return count;
        }

        /// <summary>
        /// Unloads the bundle through the Bank, then by default each direct dependency recursively,
        /// passing force_ to every call.
        /// </summary>
        public void UnloadBundle(string bundleName_, bool force_ = false, bool withDependancy_ = true)
        {
            Bank.UnloadBundle(bundleName_, force_);

            if (withDependancy_)
            {
                foreach (var bundle in Manifest.GetDirectDependencies(bundleName_))
                {
                    UnloadBundle(bundle, force_, withDependancy_);
                }
            }
        }

        public void ForceUnloadAllBundles()
        {
            // Does nothing while no Bank exists, i.e. before the manifest bundle has arrived.
            if (Bank != null)
            {
                Bank.ForceUnloadAllBundles();
            }
        }

        /// <summary>
        /// True only when the bundle and, by default, every bundle reachable through direct
        /// dependencies is in the Bank; the first missing one ends the search.
        /// </summary>
        public bool IsBundleLoaded(string bundleName_, bool withDependancy_ = true)
        {
            if (!Bank.IsLoaded(bundleName_))
            {
                return false;
            }

            if (withDependancy_)
            {
                foreach (var bundle in Manifest.GetDirectDependencies(bundleName_))
                {
                    if (!IsBundleLoaded(bundle, withDependancy_))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sums file counts and bytes over the bundle and, by default, its dependency tree, and
        /// averages progress per file. A bundle in flight contributes its fractional progress, a
        /// bundle in the Bank counts as one downloaded file with progress 1, and any other bundle
        /// contributes 0. Because totalFiles_ is at least 1, the method returns true.
        /// </summary>
        public bool TryGetProgress(string bundleName_, out int downloadedFiles_, out int totalFiles_, out long downloadedBytes_, out long totalBytes_, out float progress_, bool withDependancy_ = true)
        {
            int tmpdl, tmpTotal;
            long tmpbyte, tmpTotalByte;
            float tmpProgress;

            downloadedFiles_ = 0;
            downloadedBytes_ = 0;
            totalFiles_ = 1;
            totalBytes_ = Downloader.GetSizeTotal(bundleName_);
            progress_ = 0;

            if (Downloader.TryGetProgress(bundleName_, out tmpbyte, out tmpTotalByte, out tmpProgress))
            {
                downloadedBytes_ = tmpbyte;
                progress_ = tmpProgress;
            }
            else if (Bank.IsLoaded(bundleName_))
            {
                downloadedFiles_ = 1;
                downloadedBytes_ = (int)totalBytes_;
                progress_ = 1;
            }

            if (withDependancy_)
            {
                foreach (string dep in Manifest.GetDirectDependencies(bundleName_))
                {
                    if (TryGetProgress(dep, out tmpdl, out tmpTotal, out tmpbyte, out tmpTotalByte, out tmpProgress, withDependancy_))
                    {
                        downloadedFiles_ += tmpdl;
                        totalFiles_ += tmpTotal;

                        downloadedBytes_ += tmpbyte;
                        totalBytes_ += tmpTotalByte;

                        // A dependency's progress is already averaged over its own files, so it is
                        // weighted back by its file count. For example, a bundle at 0.5 with one
                        // loaded and one idle dependency sums 0.5 + 1 + 0 = 1.5 over 3 files,
                        // giving 0.5.
                        progress_ += tmpProgress * tmpTotal;
                    }
                }
            }

            progress_ = progress_ / totalFiles_;

            if (totalFiles_ > 0)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Wraps the bundle that the Bank currently holds for that name in a new asset load
        /// process.
        /// </summary>
        public BundleAssetLoadProcess GetLoadAssetProcess(string bundleName_, string assetName_, System.Type type_ = null)
        {
            return new ActualBundleAssetLoadProcess(Bank.GetBundle(bundleName_), assetName_, type_);             
        }

        /// <summary>
        /// Wraps the bundle that the Bank currently holds for that name in a new scene load process
        /// with the given load mode.
        /// </summary>
        public SceneLoadProcess GetLoadSceneProcess(string bundleName_, string sceneName_, SceneManagement.LoadSceneMode mode_)
        {
            return new ActualBundleSceneLoadProcess(Bank.GetBundle(bundleName_), sceneName_, mode_);
        }

        #endregion
    }
}
