/*
 * Wraps a Unity AsyncOperation. Priority and activation can be set before it exists and are copied
 * onto it in Start. Subclasses must assign mOperation before calling base.Start, or those settings
 * never reach it.
 */
using System;
using UnityEngine;

namespace NorraLio.Processes
{
    public abstract class LoadProcess : AsyncProcess
    {
		protected AsyncOperation mOperation;
		private int mPriority;
		private bool mAllowSceneActivation = true;

		public override bool IsDone{
			get {
				return mOperation != null && mOperation.isDone;
			}
		}

		public override float Progress{
			get {
				if (mOperation != null)
				{
					if (mOperation.allowSceneActivation)
					{
						return mOperation.progress;
					}
					else 
					{
						// With activation held, Unity stops progress at 0.9, so dividing rescales
						// to 0 to 1: 0.45 reads as 0.5 and 0.9 reads as 1.
						return mOperation.progress /.9f;
					}
				}

				return 0;
			}
		}

		public virtual int Priority{
			get{ return mPriority; }
			set
			{
				mPriority = value;
				if (mOperation != null)
				{
					mOperation.priority = value;
				}
			}
		}

		public virtual bool IsLoaded {
			get
			{
				// 0.9 is where Unity parks a load whose activation is held, so this marks a load
				// that is ready to activate.
				return mOperation != null && mOperation.progress >= 0.9f;
			}
		}

		public virtual bool AllowSceneActivation{ 
			get { return mAllowSceneActivation; }
			set
			{
				mAllowSceneActivation = value;
				if (mOperation != null)
				{
					mOperation.allowSceneActivation = value;
				}
			}
		}

		public override void Start ()
		{
			base.Start ();

			if (mOperation != null)
			{
				mOperation.allowSceneActivation = AllowSceneActivation;
				mOperation.priority = Priority;
			}
		}
    }
}
