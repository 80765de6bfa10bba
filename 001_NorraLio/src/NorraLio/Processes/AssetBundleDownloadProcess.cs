/*
 * Downloads an AssetBundle through Unity's cache, keyed either by an int version or by a Hash128.
 * int.MinValue marks "no version given", so the hash constructor leaves it at that value and Start
 * uses the hash.
 */
using UnityEngine;

namespace NorraLio.Processes
{
	public class AssetBundleDownloadProcess : DownloadProcess
	{
		private Hash128 mHash;
		private int mVersion = int.MinValue;

		public AssetBundleDownloadProcess(string url_, int version_)
		{
			Url = url_;
			mVersion = version_;
		}

		public AssetBundleDownloadProcess(string url_, Hash128 hash_)
		{
			Url = url_;
			mHash = hash_;
		}

		public AssetBundle AssetBundle{
			// Valid only after Start has created the request.
			get{ return mRequest.assetBundle; }
		}

		public override void Start ()
		{
			if (mVersion != int.MinValue)
			{
				mRequest = WWW.LoadFromCacheOrDownload (Url, mVersion);
			}
			else 
			{
				mRequest = WWW.LoadFromCacheOrDownload (Url, mHash);
			}

			base.Start ();
		}
	}
}
