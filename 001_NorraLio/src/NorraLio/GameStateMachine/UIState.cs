/*
 * Links an Animator state to a UI screen: entering the state spawns a copy of the screen prefab
 * and makes it StateController's current screen, and leaving the state destroys that copy.
 */
using UnityEngine;

namespace NorraLio.GameStateMachine
{
    public class UIState : StateMachineBehaviour
    {
		public delegate void StateAction();

		/// <summary>
		/// Static hook raised after a new screen has been spawned and registered.
		/// </summary>
		public static StateAction OnStateChanged;

		#region INSPECTOR_VARIABLES

		[SerializeField]
		private UIScreen _Screen;

		#endregion //INSPECTOR_VARIABLES

		private UIScreen mScreenObj;

		#region STATE_MACHINE_BEHAVIOR

		public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
		{
			if (_Screen != null)
			{
				// The new copy is stored both here and on StateController, so OnStateExit can
				// destroy it.
				mScreenObj = Instantiate (_Screen) as UIScreen;
				StateController.Instance.CurrentUIScreenRef = mScreenObj;
				if (OnStateChanged != null) {
					OnStateChanged ();
				}
			}
		}

		public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
		{
			if (_Screen != null && mScreenObj != null)
			{
				Destroy (mScreenObj.gameObject);
			}
		}

		#endregion //STATE_MACHINE_BEHAVIOR

    }
}
