/*
 * Turns taps on this object into a selection of its Throwable, but only while the hero is aiming
 * and the tap is not over UI. After selecting, it hides itself. Selecting another location also
 * hides it, and pause events block taps. A tutorial finger is shown when ISFTUEMission reports
 * true.
 */
using UnityEngine;

public class PickThrowable : MonoBehaviour {

	private Throwable mTarget;
	public Throwable Target{
		set{ mTarget = value; }
		get{ return mTarget; }
	}

	[SerializeField]
	GameObject _TutorialFingerObject;

	void Start()
	{
		if(ChapterDBManager.Instance.ISFTUEMission())
		{
			_TutorialFingerObject.SetActive (true);
		}
	}

	void OnEnable()
	{
		// Unsubscribed in OnDisable, so a hidden pick stops reacting to location and pause events.
		DirectionalNavigationHandler.OnLocationSelected += cbOnOtherLocationSelected;

		InGameHudManager.OnGamePause += cbOnApplicationPauseEventReceiver;
	}

	void OnDisable()
	{
		DirectionalNavigationHandler.OnLocationSelected -= cbOnOtherLocationSelected;
		InGameHudManager.OnGamePause -= cbOnApplicationPauseEventReceiver;
	}
	

	public void Activate()
	{
		gameObject.SetActive(true);
	}
	
	public void DeActivate()
	{
		gameObject.SetActive(false);
	}

	bool mPaused=false;
	public void OnMouseDown()
	{
		if (!mPaused) {
			if (HeroAnimData.IsInAimState () && !IsPointerOverGameObject(0)) {
				// mTarget is not null-checked, so Target must be assigned first.
				mTarget.OnSelect ();
				DeActivate ();
			}
		}
	}

	bool IsPointerOverGameObject(int fingerId)
	{
		// Prefers the state controller's event system, falling back to EventSystem.current.
		if(NorraLio.GameStateMachine.StateController.Instance != null)
			return NorraLio.GameStateMachine.StateController.Instance.CurrentEventSystem.IsPointerOverGameObject(fingerId);

		return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(fingerId);
	}

	// Callback
	public void cbOnOtherLocationSelected(Vector3 point_)
	{
		DeActivate();
	}

	void cbOnApplicationPauseEventReceiver(bool pause_)
	{
		mPaused = pause_;
	}
}
