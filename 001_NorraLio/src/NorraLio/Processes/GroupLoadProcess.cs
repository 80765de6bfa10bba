/*
 * Runs several load processes as one. It is done or loaded only when every child is, and its
 * progress is the average of theirs. Setting priority or scene activation on the group pushes the
 * value to every child. Add copies the group's current activation setting to each new child, so a
 * group created with activation held keeps all its children held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NorraLio.Processes
{
    public class GroupLoadProcess : LoadProcess
    {
		List<LoadProcess> mProcesses;

		private GroupLoadProcess()
		{
			mProcesses = new List<LoadProcess> ();
			AllowSceneActivation = false;
		}

		public static GroupLoadProcess Create()
		{
			return new GroupLoadProcess ();
		}

		public override bool IsDone{
			get
			{
				foreach (LoadProcess process in mProcesses)
				{
					if (!process.IsDone)
					{
						return false;
					}
				}

				// An empty group counts as done.
				return true;
			}
		}
		public override float Progress{
			get {
				float progress = 0;
				foreach (LoadProcess process in mProcesses)
				{
					progress += process.Progress;
				}

				// Plain mean: children at 0.5 and 1.0 give 0.75.
				return progress / mProcesses.Count;
			}
		}

		public override int Priority{
			get
			{
				if (mProcesses [0] != null)
				{
					// Reports the first child's priority, since the setter gives every child the
					// same value.
					return mProcesses [0].Priority;
				}

				return 0;
			}
			set
			{
				foreach (LoadProcess process in mProcesses)
				{
					process.Priority = value;
				}
			}
		}

		public override bool IsLoaded {
			get {
				foreach (LoadProcess process in mProcesses)
				{
					if (!process.IsLoaded)
					{
						return false;
					}
				}

				return true;
			}
		}

		public override bool AllowSceneActivation{
			get
			{
				return base.AllowSceneActivation;
			}
			set
			{
				base.AllowSceneActivation = value;
				foreach (LoadProcess process in mProcesses)
				{
					process.AllowSceneActivation = value;
				}
			}
		}

		public GroupLoadProcess Add (LoadProcess process_)
		{
			// Children added after a setting change still follow the group.
			process_.AllowSceneActivation = AllowSceneActivation;
			mProcesses.Add (process_);
			return this;
		}

		public override void Start()
		{
			// Marks the group started; the group itself has no AsyncOperation.
			base.Start ();
			foreach (LoadProcess process in mProcesses)
			{
				process.Start ();
			}

		}
    }
}
