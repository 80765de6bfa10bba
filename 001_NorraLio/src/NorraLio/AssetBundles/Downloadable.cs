/*
 * Mutable record for one entry in BundleQueuedDownloader. It holds what to fetch (name, URL,
 * manifest flag, and version or hash), the WWW request once started, and the error text set when
 * the download fails.
 */
using UnityEngine;

namespace NorraLio.AssetBundles
{
    public class Downloadable
    {
        private string mName;
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        private string mUrl;
        public string Url
        {
            get { return mUrl; }
            set { mUrl = value; }
        }

        private bool mManifest;
        public bool isManifest
        {
            get { return mManifest; }
            set { mManifest = value; }
        }

        /// <summary>
        /// Holds int.MinValue for hash-keyed entries.
        /// </summary>
        private int mVersion;
        public int Version
        {
            get { return mVersion; }
            set { mVersion = value; }
        }

        private Hash128 mHash;
        public Hash128 Hash
        {
            get { return mHash; }
            set { mHash = value; }
        }

        /// <summary>
        /// Null while the item is still queued; assigned when CheckDownloads starts it.
        /// </summary>
        private WWW mRequest;
        public WWW Request
        {
            get { return mRequest; }
            set { mRequest = value; }
        }

        private string mError;
        public string Error
        {
            get { return mError; }
            set { mError = value; }
        }
    }
}
