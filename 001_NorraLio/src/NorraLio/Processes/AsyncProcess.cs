/*
 * Root of all asynchronous tasks: it records whether Start ran, while subclasses report completion
 * and progress.
 */
namespace NorraLio.Processes
{
    public abstract class AsyncProcess
    {
		bool mStarted;

		public bool IsStarted
		{
			get { return mStarted; }
		}

		public abstract bool IsDone{ get; }
		public abstract float Progress{ get; }

		public virtual void Start()
		{
			// Overrides call this; StateController relies on IsStarted to start a process only
			// once.
			mStarted = true;
		}
    }
}
