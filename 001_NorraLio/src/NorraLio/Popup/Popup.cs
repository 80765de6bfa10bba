/*
 * Base for popups: stores the inspector flags and the Result callback that receives the option the
 * user picked.
 */
using UnityEngine;

namespace NorraLio.Popup
{
    public abstract class Popup : MonoBehaviour
    {
        /// <summary>
        /// pOption carries the chosen option; -1 is what a dismissal from outside reports.
        /// </summary>
        public delegate void PopupEventDelegate(int pOption);

        #region InspectorVar

        [SerializeField]
        private bool _CanDismmisFromOutSide;

        [SerializeField]
        private GameObject _FakeBgPanel;

        #endregion

        #region PrivateVar

        private PopupEventDelegate mResult;

        #endregion

        #region UnityCallbacks

        #endregion

        #region CallBacks

        #endregion

        #region PublicInterface

        public bool CanDismmisFromOutSide
        {
            get{ return _CanDismmisFromOutSide; }
            set{ _CanDismmisFromOutSide = value; }
        }

        public GameObject FakeBgPanel
        {
            get{ return _FakeBgPanel; }
            set{ _FakeBgPanel = value; }
        }

        public PopupEventDelegate Result
        {
            get{
                return mResult;
            }
            set{
                mResult = value;
            }
        }

		public void PopupAction(int result_)
		{
			// Passes the given number straight to the handler that was supplied when the popup was
			// shown.
			Result(result_);
        }

        public void OnClickOutSide()
        {
            if (CanDismmisFromOutSide)
            {
                // Clicks outside the popup report -1, and only when dismissal from outside is
                // allowed.
                Result(-1);
            }
        }

        #endregion
    }
}
