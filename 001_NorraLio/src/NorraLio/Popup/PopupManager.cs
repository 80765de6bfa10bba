/*
 * Keeps a stack of open popups made from named prefabs. Showing one hides the dimming panel of the
 * popup below it, and hiding one brings that panel back, so only the top popup dims the view.
 * PopupShowEvent is raised with true when the stack goes from empty to one popup and with false
 * when it empties again; UIScreen uses it to block input. Escape goes first to HandleBackButton,
 * which answers for the top popup.
 */
using NorraLio.AssetBundles;
using NorraLio.Processes;
using System.Collections.Generic;
using UnityEngine;

namespace NorraLio.Popup
{
    public class PopupManager : MonoBehaviour
    {
		#region VARS

		private static PopupManager sPopupInstance;

		public delegate void PopupShowingDelegate(bool pIsPopupShow);
        private PopupShowingDelegate IsPopupShowEvent;

		[SerializeField]
		private Popup[] popup;

		private Stack<Popup> PopupInstances;
		private Popup currentPopup;

		public static bool getPowerUpPopActive;

		#endregion

		#region GETTER_SETTER

		public static PopupManager Instance
		{
			get
			{
				if (sPopupInstance == null)
				{
					sPopupInstance = FindObjectOfType<PopupManager> ();
				}

				return sPopupInstance;
			}
		}

		public PopupShowingDelegate PopupShowEvent
		{
			get{ return IsPopupShowEvent; }
			set{ IsPopupShowEvent = value; }
		}

		public Popup[] mPopup
		{
			get{
				return popup;
			}
			set{
				popup = value;
			}
		}

		#endregion

		#region UNITY_CALLBACKS

		void Awake()
		{
			PopupInstances = new Stack<Popup> ();
		}

		#endregion

		#region CALLBACKS
		#endregion
		#region PUBLIC_INTERFACE

		public Popup ShowPopup (string popupName_, Popup.PopupEventDelegate result_, bool canDissmissFromOutSide_ = false)
		{
			// An unknown name returns null before anything on the stack changes.
			if (!GetPopUpInstance (popupName_))
			{
				return null;
			}

			if (PopupInstances.Count > 0)
			{
				   currentPopup = PopupInstances.Peek();
				if(currentPopup.FakeBgPanel!=null)
				{
				   currentPopup.FakeBgPanel.SetActive(false);
				}
			}
			else
			{
				// Raised only for the first popup, so listeners see one true per run of stacked
				// popups.
				IsPopupActive (true);
			}
			currentPopup = GetPopUpInstance(popupName_);
			currentPopup = Instantiate(currentPopup);

			// false keeps the prefab's local layout under the manager's transform.
			currentPopup.transform.SetParent (this.transform, false);

			currentPopup.transform.localScale = new Vector3(1,1,1);
			currentPopup.Result = result_;
			currentPopup.CanDismmisFromOutSide = canDissmissFromOutSide_;
			PopupInstances.Push (currentPopup);
			SoundManager.Instance.PlayUISound(SoundManager.UISOUND.POPUP);
			return currentPopup;

		}

		public void IsPopupActive(bool isActive_)
		{
			if (PopupShowEvent != null)
			{
				PopupShowEvent (isActive_);
			}
		}

		/// <summary>
		/// Linear search by prefab GameObject name; the first match wins when names repeat.
		/// </summary>
		private Popup GetPopUpInstance(string popupName_)
		{
			for( int i=0; i < mPopup.Length ; i++ )
			{
				if (mPopup[i].name == popupName_)
				{
                    return (mPopup [i]) ;
				}
			}
			return null;
		}

		public void HidePopup()
		{
			// Removes and destroys the top popup only.
			Destroy (PopupInstances.Pop ().gameObject);

			if (PopupInstances.Count == 0)
			{
                
				IsPopupActive (false);
			}
			else
			{
				Popup p = PopupInstances.Peek ();

				if (p.FakeBgPanel != null)
				{
					p.FakeBgPanel.SetActive (true);
				}
			}
		}

        public bool HandleBackButton()
        {
            // Back acts on the popup at the top of the stack.
            if (PopupInstances.Count > 0 && PopupInstances.Peek().CanDismmisFromOutSide)
            {
                // Calls the handler with -1 as an outside dismissal would, but leaves the popup on
                // the stack.
                PopupInstances.Peek().Result(-1);
                return true;
            }
            return false;
        }

		#endregion
	}
}
