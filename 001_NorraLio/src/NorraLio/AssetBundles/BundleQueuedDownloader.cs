/*
 * Queue-based alternative to BundleDownloader that limits how many downloads run at once. Each
 * request goes into a priority lane or a normal lane, and each lane is a FIFO queue plus a list of
 * running items. Update first retires finished items, then starts queued ones until the lane's
 * concurrency limit is reached. Downloads use Unity's WWW, through the cache for bundles, and
 * finished items are reported to BundleManager.Instance through the same callbacks as the other
 * downloader. A priority request for an item still waiting in the normal queue moves it to the
 * priority lane.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NorraLio.AssetBundles
{
    public class BundleQueuedDownloader
    {
        /// <summary>
        /// Maximum number of running downloads in the priority lane; 1 unless the constructor says
        /// otherwise.
        /// </summary>
        private int mConcurrencyPriority;
        /// <summary>
        /// Maximum number of running downloads in the normal lane; 2 by default.
        /// </summary>
        private int mConcurrencyNormal;
        private string mBundleURL;

        private Queue<Downloadable> mQueuedPriority = new Queue<Downloadable>();
        private Queue<Downloadable> mQueuedNormal = new Queue<Downloadable>();

        private List<Downloadable> mOngoingPriority = new List<Downloadable>();
        private List<Downloadable> mOngoingNormal = new List<Downloadable>();

        public BundleQueuedDownloader(string baseBundleURL_, int priorityConcurrency_ = 1, int normalConcurrency_=2)
        {
            mBundleURL = baseBundleURL_;
            mConcurrencyPriority = priorityConcurrency_;
            mConcurrencyNormal = normalConcurrency_;
        }

        /// <summary>
        /// Counts waiting and running items together.
        /// </summary>
        public int PendingNormalCount
        {
            get { return mQueuedNormal.Count + mOngoingNormal.Count;}
        }
        
        public int PendingPriorityCount
        {
            get { return mQueuedPriority.Count + mOngoingPriority.Count; }
        }

        public int PendingCount
        {
            get { return PendingPriorityCount + PendingNormalCount; }
        }

        /// <summary>
        /// The manifest goes to the priority lane and is fetched without the cache; its URL is the
        /// bundle folder plus the platform name.
        /// </summary>
        public void DownloadManifest()
        {
            mQueuedPriority.Enqueue(new Downloadable()
            {
                Url = mBundleURL + Utility.GetPlatformName(),
                isManifest = true
            });
        }

        /// <summary>
        /// Queues a version-keyed bundle unless one with that name is already queued or running in
        /// either lane.
        /// </summary>
        public void DownloadBundle(string name_, int version_, bool priority_ = false)
        {
            if (CheckIfExists(name_, priority_))
            {
                return;
            }

            var queue = priority_ ? mQueuedPriority : mQueuedNormal;

            queue.Enqueue(new Downloadable()
            {
                Name = name_,
                Url = mBundleURL + name_,
                Version = version_
            });
        }

        /// <summary>
        /// int.MinValue in Version marks the item as hash-keyed, which CheckDownloads uses to
        /// choose the hash overload of LoadFromCacheOrDownload.
        /// </summary>
        public void DownloadBundle(string name_, Hash128 hash_, bool priority_ = false)
        {
            if (CheckIfExists(name_, priority_))
            {
                return;
            }

            var queue = priority_ ? mQueuedPriority : mQueuedNormal;

            queue.Enqueue(new Downloadable()
            {
                Name = name_,
                Url = mBundleURL + name_,
                Hash = hash_,
                Version = int.MinValue
            });
        }

        /// <summary>
        /// Searches running normal, queued normal, running priority and queued priority items by
        /// name, stopping at the first hit, and returns whether one was found.
        /// </summary>
        private bool CheckIfExists(string name_, bool priority_)
        {
            Downloadable item = null;
            bool isPriority = false;

            foreach(var ogItem in mOngoingNormal)
            {
                if (ogItem.Name == name_)
                {
                    item = ogItem;
                    break;
                }
                    
            }

            if (item == null)
            {
                foreach (var ogItem in mQueuedNormal)
                {
                    if (ogItem.Name == name_)
                    {
                        item = ogItem;
                        break;
                    }

                }
            }

            if (item == null)
            {
                foreach (var ogItem in mOngoingPriority)
                {
                    if (ogItem.Name == name_)
                    {
                        item = ogItem;
                        isPriority = true;
                        break;
                    }

                }
            }

            if (item == null)
            {
                foreach (var ogItem in mQueuedPriority)
                {
                    if (ogItem.Name == name_)
                    {
                        item = ogItem;
                        isPriority = true;
                        break;
                    }

                }
            }

            if (item != null)
            {
                // Only an item still waiting in the normal queue is promoted; one already running
                // in the normal lane keeps running there.
                if (priority_ && !isPriority && mQueuedNormal.Contains(item))
                {
                    // Queue has no remove, so the normal queue is rebuilt without the item,
                    // keeping the others in order, and the item joins the back of the priority
                    // queue.
                    Downloadable[] arrNormal = mQueuedNormal.ToArray();
                    mQueuedNormal.Clear();
                    foreach (Downloadable iter in arrNormal)
                    {
                        if (iter != item)
                        {
                            mQueuedNormal.Enqueue(iter);
                        }
                    }
                    mQueuedPriority.Enqueue(item);
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        public void Update()
        {
            CheckDownloads(mOngoingPriority, mQueuedPriority, mConcurrencyPriority);
            CheckDownloads(mOngoingNormal, mQueuedNormal, mConcurrencyNormal);
        }

        /// <summary>
        /// Called once per lane: it first drops finished items, then starts queued ones until
        /// parallel_ are running. With parallel_ 2, one item still running and three queued, one
        /// item starts and two stay queued.
        /// </summary>
        private void CheckDownloads(List<Downloadable> ongoing_, Queue<Downloadable> queued_, int parallel_)
        {
            List<Downloadable> loadedAssets = new List<Downloadable>();

            foreach (var item in ongoing_)
            {
                if (isFinished(item))
                {
                    loadedAssets.Add(item);
                }
            }

            // Removal happens after the scan, because changing the list during its foreach would
            // throw.
            foreach (var item in loadedAssets)
            {
                ongoing_.Remove(item);
            }

            while (ongoing_.Count < parallel_)
            {
                if(queued_.Count > 0)
                {
                    Downloadable item = queued_.Dequeue();
                    // The manifest is fetched plainly; bundles go through Unity's cache, keyed by
                    // hash when Version holds the int.MinValue marker and by version otherwise.
                    if (item.isManifest)
                    {
                        item.Request = new WWW(item.Url);
                    }
                    else if(item.Version == int.MinValue)
                    {
                        item.Request = WWW.LoadFromCacheOrDownload(item.Url, item.Hash);
                    }
                    else
                    {
                        item.Request = WWW.LoadFromCacheOrDownload(item.Url, item.Version);
                    }
                    UnityEngine.Debug.Log("Downloading: "+item.Url);
                    ongoing_.Add(item);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reports and disposes an item's request once it has an error or is done, and returns true
        /// so the caller removes it. A finished request without a bundle becomes an error naming
        /// the bundle, or AssetBundleManifest for the manifest.
        /// </summary>
        private bool isFinished(Downloadable item_)
        {
            bool isFinished = true;
            // Stays true on every path except a completed request with a valid bundle; the bundle
            // and bytes are passed on only when it has been cleared.
            bool normalExit = true;
            try
            {
                if (!string.IsNullOrEmpty(item_.Request.error))
                {
                    item_.Error = item_.Request.error;
                }
                else if (item_.Request.isDone)
                {
                    if (item_.Request.assetBundle == null)
                    {
                        item_.Error = "'" + (item_.isManifest ? "AssetBundleManifest" : item_.Name) + "' is not a valid asset bundle.";
                    }
                    else
                    {
                        normalExit = false;
                    }
                }
                else
                {
                    isFinished = false;
                }
            }
            finally
            {
                // Runs in finally so the callback and disposal still happen if reading the request
                // throws.
                if (isFinished)
                {
                    if (item_.isManifest)
                    {
                        BundleManager.Instance.cbDownloadManifestFinished(!normalExit ? item_.Request.assetBundle : null, item_.Error, !normalExit ? item_.Request.bytes : null);
                    }
                    else
                    {
                        BundleManager.Instance.cbDownloadBundleFinished(item_.Name, !normalExit ? item_.Request.assetBundle : null, item_.Error);
                    }

                    item_.Request.Dispose();
                }
            }

            return isFinished;
        }
    }
}
