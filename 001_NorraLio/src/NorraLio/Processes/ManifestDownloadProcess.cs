/*
 * Fetches a URL with a plain WWW request, without caching, and exposes the result as an
 * AssetBundle.
 */
using UnityEngine;

namespace NorraLio.Processes
{
	public class ManifestDownloadProcess: DownloadProcess 
	{
		public ManifestDownloadProcess(string url_)
		{
			Url = url_;
		}

		public AssetBundle AssetBundle{
			get{ return mRequest.assetBundle; }
		}

		public override void Start ()
		{
			mRequest = new WWW (Url);

			base.Start ();
		}
	}
}
