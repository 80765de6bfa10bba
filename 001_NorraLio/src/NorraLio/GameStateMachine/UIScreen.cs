/*
 * Base for every UI screen. It controls input to its own CanvasGroup and the shared EventSystem
 * from animation and popup events, and it routes the Escape key. Enter-end events switch input on
 * and exit-start events switch it off, so the user cannot click during transitions. Popups showing
 * or hiding toggle interactable in the same way. Subclasses supply the back target and the exit
 * animation that moves toward it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NorraLio.Popup;

namespace NorraLio.GameStateMachine
{ 
	[RequireComponent (typeof (CanvasGroup))]
	public abstract class UIScreen : MonoBehaviour
	{
		public enum AnimationStates
		{
			None,
			Enter,
			Exit
		}

		public enum AnimationType
		{
			None,
			Fade,
			Custom
		}

		[SerializeField]
		protected AnimationType _EnterAnimationType, _ExitAnimationType;

		public AnimationStates initState = AnimationStates.Enter;
		/// <summary>
		/// Animator trigger hashes for subclasses that play custom enter and exit animations.
		/// </summary>
		protected readonly int mTriggerExit = Animator.StringToHash ("mExit");
		protected readonly int mTriggerEnter = Animator.StringToHash ("mEnter");
		CanvasGroup mCanvasGroup;

		#region ABSTRACT

		public abstract void SetEnterAnimation ();

		public abstract void SetExitAnimation (StateInfo state_);

		protected abstract StateInfo BackState ();

		#endregion //ABSTRACT

		#region UNITY_CALLBACKS

		void Awake ()
		{
			mCanvasGroup = GetComponent<CanvasGroup> ();

			// Resets the time scale to 1 whenever a screen wakes while the current state uses the
			// MainHome scene tag.
			if (StateController.Instance != null && StateController.Instance.CurrentState != null && StateController.Instance.CurrentState.StateSceneTag == UIScreenState.MainHome.StateSceneTag)
			{
				Time.timeScale = 1;
			}
		}

		protected virtual void OnEnable ()
		{
			// These events are static, so every enabled screen receives them; the matching
			// removals in OnDisable stop destroyed screens from being called.
			AnimationState.OnAnimationEnter += cbOnEnterAnimationStarted;
			AnimationState.OnAnimationExit += cbOnExitAnimationEnded;
			AnimationState.OnEnterAnimationStart += NRBcbOnEnterAnimationStarted;
			AnimationState.OnEnterAnimationEnd += NRBcbOnEnterAnimationEnded;
			AnimationState.OnExitAnimationStart += NRBcbOnExitAnimationStarted;
			AnimationState.OnExitAnimationEnd += NRBcbOnExitAnimationEnded;

			if (PopupManager.Instance != null)
			{
				PopupManager.Instance.PopupShowEvent += cbPopShowEvent;
			}
		}

		protected virtual void OnDisable ()
		{
			AnimationState.OnAnimationEnter -= cbOnEnterAnimationStarted;
			AnimationState.OnAnimationExit -= cbOnExitAnimationEnded;
			AnimationState.OnEnterAnimationStart -= NRBcbOnEnterAnimationStarted;
			AnimationState.OnEnterAnimationEnd -= NRBcbOnEnterAnimationEnded;
			AnimationState.OnExitAnimationStart -= NRBcbOnExitAnimationStarted;
			AnimationState.OnExitAnimationEnd -= NRBcbOnExitAnimationEnded;
			if (PopupManager.Instance != null)
			{
				PopupManager.Instance.PopupShowEvent -= cbPopShowEvent;
			}
		}

		public virtual void Update ()
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				// The popup manager handles Escape first; the screen acts only if no popup took it
				// and the screen accepts input.
				if ((PopupManager.Instance == null || PopupManager.Instance.HandleBackButton () == false) && mCanvasGroup.interactable)
					HandleBackButton ();
			}
		}

		#endregion //UNITY_CALLBACKS
		#region CALLBACKS

		protected virtual void cbOnEnterAnimationStarted ()
		{
		}

		protected virtual void cbOnEnterAnimationEnded ()
		{
			mCanvasGroup.interactable = true;
			// The EventSystem is shared through StateController, so turning it on or off affects
			// input for the whole scene.
			if (StateController.Instance.CurrentEventSystem != null)
			{ 
				StateController.Instance.CurrentEventSystem.enabled = true;
			}
		}

		protected virtual void cbOnExitAnimationStarted ()
		{
			mCanvasGroup.interactable = false;
			if (StateController.Instance.CurrentEventSystem != null)
			{
				StateController.Instance.CurrentEventSystem.enabled = false;
			}
		}

		protected virtual void cbOnExitAnimationEnded ()
		{
		}

		protected virtual void NRBcbOnEnterAnimationStarted ()
		{
		}

		protected virtual void NRBcbOnEnterAnimationEnded ()
		{
			mCanvasGroup.interactable = true;
			if (StateController.Instance.CurrentEventSystem != null)
			{
				StateController.Instance.CurrentEventSystem.enabled = true;
			}
		}

		protected virtual void NRBcbOnExitAnimationStarted ()
		{
			mCanvasGroup.interactable = false;
			if (StateController.Instance.CurrentEventSystem != null)
			{
				StateController.Instance.CurrentEventSystem.enabled = false;
			}
		}

		protected virtual void NRBcbOnExitAnimationEnded ()
		{
		}

		/// <summary>
		/// Blocks this screen while any popup is shown and unblocks it when the last one closes.
		/// </summary>
		void cbPopShowEvent (bool popUpShow_)
		{
			if (popUpShow_)
				mCanvasGroup.interactable = false;
			else
				mCanvasGroup.interactable = true;
		}

		#endregion //CALLBACKS
		#region PUBLIC_INTERFACE

		public void HandleBackButton ()
		{
			// A null back state means Escape does nothing on this screen.
			if (BackState () != null)
			{
				SetExitAnimation (BackState ());
			}
		}

		public bool GetCanvasGroupInteractableStatus ()
		{
			return mCanvasGroup.interactable;
		}

		#endregion PUBLIC_INTERFACE
	}
}
