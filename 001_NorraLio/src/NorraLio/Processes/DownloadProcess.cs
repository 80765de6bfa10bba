/*
 * Adds a URL and result access to WebProcess for downloads.
 */
namespace NorraLio.Processes
{
    public abstract class DownloadProcess : WebProcess
    {
		private string mUrl;

		public string Url
		{
			get { return mUrl; }
			set { mUrl = value; }
		}

		public int SizeDownloaded
		{
			get
			{
				// Reports bytes only while the transfer runs; it returns 0 before Start and after
				// completion.
				if (mRequest != null && !mRequest.isDone)
				{
					int size = 0;
					size = mRequest.bytesDownloaded;

					return size;
				}

				return 0;
			}
		}

		public byte[] Bytes
		{
			get {
				if (mRequest != null)
				{
					// Returns null before Start creates the request.
					return mRequest.bytes;
				}

				return null;
			}
		}
		public override void Start ()
		{
			base.Start ();
		}
    }
}
