/*
 * Tracks asset bundle downloads for BundleManager. It holds one manifest process and a dictionary
 * of per-bundle processes keyed by bundle name. A request starts its process at once, and a repeat
 * request for a name already in flight only updates that process's priority. Update is driven each
 * frame by BundleManager: it polls every process, reports each finished one through
 * BundleManager.Instance callbacks with either a bundle or an error message, then disposes it and
 * drops it. Byte sizes come only from a separate coroutine that sends HEAD requests for the
 * manifest's bundles, so size-based figures stay 0 until that has run.
 */
using NorraLio.Processes;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;

namespace NorraLio.AssetBundles
{
    public class BundleDownloader
    {
        /// <summary>
        /// Folder URL that bundle names and the platform name are appended to; BundleManager passes
        /// one that ends in a slash.
        /// </summary>
        private string mBaseURL;
        /// <summary>
        /// In-flight processes keyed by bundle name; an entry exists from DownloadBundle until the
        /// poll that sees it finish.
        /// </summary>
        private Dictionary<string, AssetBundleDownloadProcess> mOngoingProcs;

        /// <summary>
        /// Null when no manifest download is running; set by DownloadManifest and cleared once its
        /// result has been reported.
        /// </summary>
        private ManifestDownloadProcess mManifestProc;

        /// <summary>
        /// Content-Length per bundle name, filled only by FetchAllBundleSizes.
        /// </summary>
        private Dictionary<string, int> mBundleSizes;

        public BundleDownloader(string baseUrl_)
        {
            mBaseURL = baseUrl_;
            mOngoingProcs = new Dictionary<string, AssetBundleDownloadProcess>();

            mBundleSizes = new Dictionary<string, int>();
        }

        public int PendingCount
        {
            get { return mOngoingProcs.Count; }
        }

        public void DownloadManifest()
        {
            // The manifest bundle is named after the platform, so with a base of B/P/ for platform
            // P the request goes to B/P/P.
            mManifestProc = new ManifestDownloadProcess(mBaseURL + Utility.GetPlatformName());
            mManifestProc.Start();
        }

        /// <summary>
        /// Starts a version-keyed download unless one for the name is already in flight, in which
        /// case only its priority changes; the bundle arrives later through
        /// cbDownloadBundleFinished.
        /// </summary>
        public void DownloadBundle(string bundleName_, int version_, ThreadPriority priority_ = ThreadPriority.Normal)
        {
            if (CheckIfExists(bundleName_, priority_))
            {
                return;
            }
            
            var proc = new AssetBundleDownloadProcess(mBaseURL + bundleName_, version_);
            proc.Priority = priority_;
            mOngoingProcs.Add(bundleName_, proc);
            proc.Start();
        }

        /// <summary>
        /// Same as the version overload, but the cache key is the manifest hash of the bundle.
        /// </summary>
        public void DownloadBundle(string bundleName_, Hash128 hash_, ThreadPriority priority_ = ThreadPriority.Normal)
        {
            if (CheckIfExists(bundleName_, priority_))
            {
                return;
            }

            var proc = new AssetBundleDownloadProcess(mBaseURL + bundleName_, hash_);
            proc.Priority = priority_;
            mOngoingProcs.Add(bundleName_, proc);
            proc.Start();
        }

        /// <summary>
        /// Returns true when a process for the name is already tracked, after giving it the newly
        /// requested priority.
        /// </summary>
        private bool CheckIfExists(string bundleName_, ThreadPriority priority_)
        {
            if (mOngoingProcs.ContainsKey(bundleName_))
            {
                AssetBundleDownloadProcess proc;
                if (mOngoingProcs.TryGetValue(bundleName_, out proc))
                {
                    proc.Priority = priority_;
                    return true;
                }
                else
                {
                    mOngoingProcs.Remove(bundleName_);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public void Update()
        {
            CheckManifestDownload();
            CheckAssetDownloads();
        }

        private void CheckManifestDownload()
        {
            if (mManifestProc == null)
            {
                return;
            }

            // Starts as finished so that an error and a completed download both reach the report
            // in finally; only the still-running case clears it.
            bool isFinished = true;
            string errorMsg = null;
            try
            {
                if (!string.IsNullOrEmpty(mManifestProc.Error))
                {
                    errorMsg = mManifestProc.Error;
                }
                else if (mManifestProc.IsDone)
                {
                    if (mManifestProc.AssetBundle == null)
                    {
                        errorMsg = "'AssetBundleManifest' is not a valid asset bundle.";
                    }
                }
                else
                {
                    isFinished = false;
                }
            }
            finally
            {
                // Runs in finally so the callback and disposal happen even if reading a property
                // of the process throws. On success the bundle and its raw bytes go to
                // BundleManager, which keeps the bytes as an offline copy; on error both are
                // passed as null.
                if (isFinished)
                {
                    BundleManager.Instance.cbDownloadManifestFinished(string.IsNullOrEmpty(errorMsg) ? mManifestProc.AssetBundle : null, errorMsg, string.IsNullOrEmpty(errorMsg) ? mManifestProc.Bytes : null);
                    mManifestProc.Dispose();
                    mManifestProc = null;
                }
            }
        }

        private void CheckAssetDownloads()
        {
            // Keys are gathered first and removed afterwards, because removing from a dictionary
            // while enumerating it makes the foreach throw.
            List<string> removeKey = new List<string>();

            foreach(var item in mOngoingProcs)
            {
                if (isFinished(item))
                {
                    removeKey.Add(item.Key);
                }
            }

            foreach(var key in removeKey)
            {
                mOngoingProcs.Remove(key);
            }
        }

        /// <summary>
        /// Reports and disposes the process once it has failed or completed, and returns true so
        /// the caller drops its key; a finished download without a valid bundle counts as failed,
        /// with a message naming the bundle.
        /// </summary>
        private bool isFinished(KeyValuePair<string, AssetBundleDownloadProcess> procPair_)
        {
            bool isFinished = true;
            string errorMsg = null;
            try
            {
                if (!string.IsNullOrEmpty(procPair_.Value.Error))
                {
                    errorMsg = procPair_.Value.Error;
                }
                else if (procPair_.Value.IsDone)
                {
                    if (procPair_.Value.AssetBundle == null)
                    {
                        errorMsg = "'" + procPair_.Key + "' is not a valid asset bundle.";
                    }
                }
                else
                {
                    isFinished = false;
                }
            }
            finally
            {
                if (isFinished)
                {
                    BundleManager.Instance.cbDownloadBundleFinished(procPair_.Key, string.IsNullOrEmpty(errorMsg) ? procPair_.Value.AssetBundle : null, errorMsg);
                    procPair_.Value.Dispose();
                }
            }

            return isFinished;
        }

        public long GetSizeTotal(string bundleName_)
        {
            int size = 0;
            
            // TryGetValue leaves size at 0 when no size was recorded, so unknown names report a
            // total of 0.
            mBundleSizes.TryGetValue(bundleName_, out size);

            return size;
        }

        public float GetProgress(string bundleName_)
        {
            AssetBundleDownloadProcess proc = null;
            // Bundles not in flight report 0, including ones that have already finished.
            if (mOngoingProcs.TryGetValue(bundleName_, out proc))
            {
                return proc.Progress;
            }

            return 0;
        }

        public long GetSizeDownloaded(string bundleName_)
        {
            // Estimated from the total and the fractional progress, e.g. 2,000,000 bytes at 0.25
            // gives 500,000; stays 0 while the size is unknown.
            return (long)(GetSizeTotal(bundleName_) * GetProgress(bundleName_));
        }

        /// <summary>
        /// Always fills all three outputs; the return value only says whether a download for the
        /// name is currently in flight.
        /// </summary>
        public bool TryGetProgress(string bundleName_, out long downloaded_, out long total_, out float progress_)
        {
            downloaded_ = GetSizeDownloaded(bundleName_);
            total_ = GetSizeTotal(bundleName_);
            progress_ = GetProgress(bundleName_);

            AssetBundleDownloadProcess proc = null;
            if (mOngoingProcs.TryGetValue(bundleName_, out proc))
            {
                return true;
            }
            
            return false;
        }
        
        /// <summary>
        /// Coroutine that waits three frames, then for each bundle in the manifest sends a HEAD
        /// request to its URL and records the Content-Length. It yields one frame between bundles,
        /// and each request completes synchronously within its frame.
        /// </summary>
        public IEnumerator FetchAllBundleSizes(AssetBundleManifest manifest_)
        {
            HttpWebRequest useHtppWebRequestbecauseitsthefaststatic = null;
            HttpWebResponse toGetHeaders = null;

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            string[] bundles = manifest_.GetAllAssetBundles();

            for (int i = 0; i < bundles.Length; i++)
            {
                string bundleName = bundles[i];
                try
                {
                    useHtppWebRequestbecauseitsthefaststatic = (HttpWebRequest)WebRequest.Create(mBaseURL + bundleName);
                    useHtppWebRequestbecauseitsthefaststatic.Method = "HEAD";
                    toGetHeaders = (HttpWebResponse)useHtppWebRequestbecauseitsthefaststatic.GetResponse();
                    int bundleSize = (int)toGetHeaders.ContentLength;
                    mBundleSizes.Add(bundleName, bundleSize);
                }
                finally {
                    // The response is closed whether or not recording the size succeeded; an
                    // exception still ends the coroutine.
                    if (toGetHeaders != null)
                    {
                        toGetHeaders.Close();
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }
    }
}
