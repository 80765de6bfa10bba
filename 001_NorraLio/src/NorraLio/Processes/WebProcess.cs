/*
 * Wraps a Unity WWW request. Thread priority can be set before the request exists and is applied
 * in Start. Before Start, the state queries return safe defaults: not done, progress 0 and no
 * error. Dispose releases the request.
 */
using System;
using UnityEngine;

namespace NorraLio.Processes
{
    public abstract class WebProcess : AsyncProcess, IDisposable
    {
		protected WWW mRequest;
		private ThreadPriority mPriority;

		public override bool IsDone {
			get
			{
				return mRequest != null && mRequest.isDone;
			}
		}

		public override float Progress {
			get 
			{
				if (mRequest != null)
				{
					return mRequest.progress;
				}

				return 0;
			}
		}

		public ThreadPriority Priority
		{
			get{ return mPriority; }
			set
			{
				mPriority = value;
				if (mRequest != null)
				{
					mRequest.threadPriority = value;
				}
			}
		}

		public string Error
		{
			get 
			{
				if (mRequest != null)
				{
					return mRequest.error;
				}

				return null;
			}
		}

		public override void Start ()
		{
			base.Start ();

			if (mRequest != null)
			{
				// Subclasses create mRequest before calling base.Start, so the stored priority
				// reaches it here.
				mRequest.threadPriority = Priority;
			}
		}

		public void Dispose ()
		{
			if (mRequest != null)
			{
				mRequest.Dispose ();
			}
		}
    }
}
