namespace Facebook.Unity
{
    using UnityEngine;

    /// <summary>
    /// Base of the game's Facebook menu (MainMenu): tells the screens when a share of the
    /// mission-win link has gone through.
    /// </summary>
    public class MenuBase : MonoBehaviour
    {
        public delegate void ShareCompletedAction();

        /// <summary>
        /// Raised once per completed mission-win share, after its reward is granted. UIMissionWin
        /// listens while it is enabled and then closes its reward panel.
        /// </summary>
        public static event ShareCompletedAction OnShareCompletedEvent;

        protected static void ShareCompleted()
        {
            if (OnShareCompletedEvent != null)
            {
                OnShareCompletedEvent();
            }
        }
    }
}
