/*
 * Drives a step-by-step powerup tutorial on top of the in-game HUD. Handlers for static HUD, menu
 * and navigation events are attached while the component is enabled. Arriving at "Location_0"
 * caches an InGameHudManager and starts step 0. Steps 0 to 3 each show one tip, wait half a second
 * of unpaused real time, show a tap prompt, and then a mouse-button release advances
 * mTutorialActionCounter to the next step. Step 4 instead waits for the precision powerup button,
 * and step 5 hides the tips and sets the crowd AI to its first state, while weapon and scope
 * events separately switch HUD elements per game mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorraLio.GameStateMachine;
using System;

public class FTUE3 : MonoBehaviour
{
	#region Public Member
	/// <summary>
	/// Pairs a tutorial object type with the scene object it toggles; entries are filled in the
	/// inspector through _FTUEObjectContainerList.
	/// </summary>
	[System.Serializable]public class FTUEObjectContainer
	{
		[SerializeField]FTUE3Object _FTUE3ObjectType;
		[SerializeField]GameObject _FTUEObject;

		public FTUE3Object FTUE3ObjectType 
		{ 
			get{ return _FTUE3ObjectType;} 
			set{_FTUE3ObjectType = value;}
		}

		public GameObject FTUEObject 
		{ 
			get{ return _FTUEObject;} 
			set{_FTUEObject = value;}
		}
	}

	/// <summary>
	/// DEFAULT is never looked up in the list: ShowFTUEObject and HideFTUEObject treat it as
	/// meaning every entry.
	/// </summary>
	public enum FTUE3Object
	{
		TAP_MSG = 0,
		TIP_POWERUP_1,
		TIP_POWERUP_2,
		TIP_POWERUP_3,
		TIP_POWERUP_4,
		TIP_PRECISION_USE,
		TIP_PRECISION_SHOOT,
		DEFAULT
	}

	public InGameHudManager InGameHudManagerRef
	{
		get{return mInGameHudManagerRef;}
		set{mInGameHudManagerRef = value;}
	}
	#endregion
	#region Private Methods
	/// <summary>
	/// Must be non-null before UpdateFTUE, HideAllHideObject or OnGameStateChange run, since each
	/// of them calls it without a check; it is set through the property or found by type when
	/// Location_0 is reached.
	/// </summary>
	private InGameHudManager mInGameHudManagerRef;

	private float Timespent;
	
	private DateTime CurrentTime;
	/// <summary>
	/// Index of the current tutorial step, starting at 0; within this class only OnActionComplete
	/// raises it, and values past 5 match no case in UpdateFTUE, so further actions change nothing.
	/// </summary>
	private int mTutorialActionCounter;

	#endregion

	#region Internal Methods
	/// <summary>
	/// Hides every tip object at start so none is visible before the first step runs.
	/// </summary>
	void Start()
	{
		HideFTUEObject(FTUE3Object.DEFAULT);
	}

	/// <summary>
	/// Handlers are attached to static events here and detached in OnDisable; the two lists must
	/// stay matched, or a disabled or destroyed component would keep receiving callbacks.
	/// </summary>
	void OnEnable()
	{
		InGameHudManager.OnScopeValueChange += CbOnHudScopeValueChange;
		InGameHudManager.OnHudButtonClick += CbOnHudButtonClick;
		UmbrellaMenu.OnUmbrellaButtonClickedEvent += CbOnUmbrellaButtonClicked;
		DirectionalNavigationHandler.OnLocationSelected += CbOnNavigationArrowClicked;
		DirectionalNavigationHandler.OnLocationReached += CbOnLocationReached;
		InGameHudManager.OnGamePause += CbOnGamePause;
	}

	void OnDisable()
	{
		InGameHudManager.OnScopeValueChange -= CbOnHudScopeValueChange;
		InGameHudManager.OnHudButtonClick -= CbOnHudButtonClick;
		UmbrellaMenu.OnUmbrellaButtonClickedEvent -= CbOnUmbrellaButtonClicked;
		DirectionalNavigationHandler.OnLocationSelected -= CbOnNavigationArrowClicked;
		DirectionalNavigationHandler.OnLocationReached -= CbOnLocationReached;
		InGameHudManager.OnGamePause -= CbOnGamePause;
	}

	void CbOnHudScopeValueChange(float value_)
	{
		// A scope value of exactly 0 selects the Shoot layout; any other value, for example 0.3,
		// selects Zoom.
		if(value_ == 0)
			OnGameStateChange(InGameHudManager.HudGameState.Shoot);
		else
			OnGameStateChange(InGameHudManager.HudGameState.Zoom);
	}

	/// <summary>
	/// Set by UnscaledCoroutine once the tap prompt shows and cleared by Update on the first
	/// release, so one tap advances at most one step.
	/// </summary>
	private bool mDetectTap;
	private float mUnscaledDuration = 0.5f;
	void CbOnHudButtonClick(string buttonName_)
	{
		// The pause button hides this overlay by zeroing the CanvasGroup alpha and disabling
		// interaction; CbOnGamePause(false) restores both.
		if (buttonName_ == "PauseButton") {
			GetComponent<CanvasGroup> ().alpha = 0;
			GetComponent<CanvasGroup> ().interactable = false;
		}
		// Clicking the precision powerup advances the tutorial whatever the current step; at step
		// 4 this click is the action that moves to step 5.
		if(buttonName_ == "PowerupPrecision")
		{
			OnActionComplete();
		}
	}

	/// <summary>
	/// Weapon types other than Melee, Gun and Throwable leave the HUD unchanged; subType_ is not
	/// read.
	/// </summary>
	void CbOnUmbrellaButtonClicked(HeroScript.WeaponType weaponType_, object subType_)
	{
		if(weaponType_ == HeroScript.WeaponType.Melee)
			OnGameStateChange(InGameHudManager.HudGameState.Melee);
		else if(weaponType_ == HeroScript.WeaponType.Gun)
			OnGameStateChange(InGameHudManager.HudGameState.Shoot);
		else if(weaponType_ == HeroScript.WeaponType.Throwable)
			OnGameStateChange(InGameHudManager.HudGameState.Throwable);
	}

	void CbOnUIEnterAnimationStarted()
	{
		if(StateController.Instance.CurrentState == UIScreenState.HUD && mInGameHudManagerRef == null && FindObjectOfType<InGameHudManager>() != null)
		{
			Debug.LogError("REF Find");
			mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
		}
	}

	void CbOnNavigationArrowClicked(Vector3 point_)
	{
	}

	void CbOnLocationReached(string id_)
	{
		// The HUD manager is looked up by type only on reaching Location_0 and only when none is
		// cached yet.
		if (id_ == "Location_0") 
		{
			if(mInGameHudManagerRef == null && FindObjectOfType<InGameHudManager>() != null)
			{
				mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();	
			}
		}
		// Starts step 0 on arrival while the counter is still 0, so arriving again before any
		// action repeats step 0. After the tip is shown the four powerup buttons are disabled, and
		// only precision is re-enabled, at step 4.
		if (mTutorialActionCounter == 0 && id_ == "Location_0") 
		{
			UpdateFTUE ();
			mInGameHudManagerRef.EnablePowerButton(InGameHudManager.PowerUpType.PRECISION, false);
			mInGameHudManagerRef.EnablePowerButton(InGameHudManager.PowerUpType.RELOAD, false);
			mInGameHudManagerRef.EnablePowerButton(InGameHudManager.PowerUpType.SLOWTIME, false);
			mInGameHudManagerRef.EnablePowerButton(InGameHudManager.PowerUpType.TARGET, false);
		} 
	}

	void CbOnGamePause(bool pause_)
	{
		// Pausing hides the overlay and blocks its input; unpausing shows it and makes it
		// interactive again.
		if(pause_)
		{
			GetComponent<CanvasGroup>().alpha = 0;
			GetComponent<CanvasGroup>().interactable = false;
		}
		else
		{
			GetComponent<CanvasGroup>().alpha = 1;
			GetComponent<CanvasGroup>().interactable = true;
		}
	}

	/// <summary>
	/// Reached from Update after a tap, from the precision button handler, or from outside; each
	/// call moves the counter exactly one step and runs that step.
	/// </summary>
	public void OnActionComplete()
	{
		mTutorialActionCounter++;
		UpdateFTUE();
	}

	void UpdateFTUE()
	{
		// Steps 0 to 4 each hide the ten HUD elements, show the four powerup icons, hide every tip
		// (which also removes the previous TAP_MSG) and show this step's tip. Steps 0 to 3 start
		// UnscaledCoroutine; step 4 does not, so a tap cannot advance it and only the precision
		// button can.
		switch(mTutorialActionCounter)
		{
		case 0:
			HideAllHideObject();
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ReloadPower);
			HideFTUEObject(FTUE3Object.DEFAULT);
				ShowFTUEObject(FTUE3Object.TIP_POWERUP_1);
				StartCoroutine(UnscaledCoroutine(mUnscaledDuration));
			break;
		case 1:
			HideAllHideObject();
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ReloadPower);
			HideFTUEObject(FTUE3Object.DEFAULT);
				ShowFTUEObject(FTUE3Object.TIP_POWERUP_2);
				StartCoroutine(UnscaledCoroutine(mUnscaledDuration));

				// Analytics step numbers run one ahead of the counter: counter 1 logs Step 2, and
				// so on up to counter 5 logging Step 6; step 0 logs nothing.
				CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <5>",
					new Dictionary<string, object>() {
						{ "Step", 2}
					});
			break;
		case 2:
			HideAllHideObject();
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ReloadPower);
			HideFTUEObject(FTUE3Object.DEFAULT);
			ShowFTUEObject(FTUE3Object.TIP_POWERUP_3);
			StartCoroutine(UnscaledCoroutine(mUnscaledDuration));

			CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <5>",
				new Dictionary<string, object>() {
					{ "Step", 3}
				});

			break;
		case 3:
			HideAllHideObject();
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ReloadPower);
			HideFTUEObject(FTUE3Object.DEFAULT);
			ShowFTUEObject(FTUE3Object.TIP_POWERUP_4);
			StartCoroutine(UnscaledCoroutine(mUnscaledDuration));

			CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <5>",
				new Dictionary<string, object>() {
					{ "Step", 4 }
				});

			break;
		case 4:
			HideAllHideObject();
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ReloadPower);
			mInGameHudManagerRef.EnablePowerButton(InGameHudManager.PowerUpType.PRECISION, true);
			HideFTUEObject(FTUE3Object.DEFAULT);
			ShowFTUEObject(FTUE3Object.TIP_PRECISION_USE);

			CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <5>",
				new Dictionary<string, object>() {
					{ "Step", 5}
				});

			break;
		case 5:
			// Final step: the gun button, the collectables and all tips are hidden, and the crowd
			// AI is set to its first state; _CrowdAIRef must be assigned in the inspector.
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
			HideFTUEObject(FTUE3Object.DEFAULT);
			_CrowdAIRef.SetAIState(_CrowdAIRef.FirstState);

			CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <5>",
				new Dictionary<string, object>() {
					{ "Step", 6}
				});

			break;
			}
		}

	public void ShowFTUEObject(FTUE3Object ftueobjects_)
	{
		// A non-DEFAULT type activates the first list entry with that type, so the list must
		// contain one, because Find otherwise yields null and the member access fails. DEFAULT
		// activates every entry.
		if(ftueobjects_ != FTUE3.FTUE3Object.DEFAULT)
			_FTUEObjectContainerList.Find(obj => obj.FTUE3ObjectType == ftueobjects_).FTUEObject.SetActive(true);
		else
		{
			for(int i=0;i<_FTUEObjectContainerList.Count;i++)
			{
				_FTUEObjectContainerList[i].FTUEObject.SetActive(true);
			}
		}
	}

	public void HideFTUEObject(FTUE3Object ftueobjects_)
	{
		// Same lookup as ShowFTUEObject but with SetActive(false); each step calls it with DEFAULT
		// to clear the previous tip before showing the next.
		if(ftueobjects_ != FTUE3.FTUE3Object.DEFAULT)
			_FTUEObjectContainerList.Find(obj => obj.FTUE3ObjectType == ftueobjects_).FTUEObject.SetActive(false);
		else
		{
			for(int i=0;i<_FTUEObjectContainerList.Count;i++)
			{
				_FTUEObjectContainerList[i].FTUEObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the ten HUD elements the tutorial controls, so each step starts from an empty HUD and
	/// adds back only what it needs.
	/// </summary>
	void HideAllHideObject()
	{
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
		mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
	}

	void Update () 
	{
		// GetMouseButtonUp(0) is true only on the frame of release, and mDetectTap is true only
		// after the prompt appears, so taps during the wait are ignored.
		if(Input.GetMouseButtonUp(0) && mDetectTap)
		{
			mDetectTap = false;
			OnActionComplete();
		}
		
		Timespent += Time.deltaTime;
	}
	
	bool IsPointerOverGameObject(int fingerId)
	{
		return StateController.Instance.CurrentEventSystem.currentSelectedGameObject != null;
	}

	/// <summary>
	/// Waits time_ seconds of real time but counts only frames where timeScale is non-zero, so a
	/// pause halts the wait. With 0.5 at 60 fps, about 30 unpaused frames pass before the tap
	/// prompt shows and taps are accepted.
	/// </summary>
	IEnumerator UnscaledCoroutine(float time_)
	{
		float counter = 0;
		while(counter < time_)
		{
			if(Time.timeScale != 0)
			{
				counter += Time.unscaledDeltaTime;
			}
			yield return null;
		}
		ShowFTUEObject(FTUE3Object.TAP_MSG);
		mDetectTap = true;
	}

	/// <summary>
	/// Sets HUD visibility for a weapon or scope mode. Melee shows only the gun button and
	/// collectables. Shoot shows the zoom slider, shoot button, crosshair and magazine count. Zoom
	/// matches Shoot but hides the crosshair. Throwable shows the gun button, collectables and the
	/// slow-time and target powers. The precision and reload powers are hidden in every mode.
	/// </summary>
	public void OnGameStateChange(InGameHudManager.HudGameState hudGameState_)
	{
		switch(hudGameState_)
		{
		case InGameHudManager.HudGameState.Melee:
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.GunButtonObject);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.CollectableObjects);

			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
			break;
		case InGameHudManager.HudGameState.Shoot:
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ShootButton);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.CrosshairObject);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.MagzineCountobject);

			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
			break;
		case InGameHudManager.HudGameState.Zoom:
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ShootButton);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.ZoomSlider);

			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.TargetPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.MagzineCountobject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.GunButtonObject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CollectableObjects);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
			break;
		case InGameHudManager.HudGameState.Throwable:
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.GunButtonObject);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.CollectableObjects);

			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.SlowTimePower);
			mInGameHudManagerRef.ShowHudObject(InGameHudManager.HudObjects.TargetPower);

			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ZoomSlider);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ShootButton);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.CrosshairObject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.MagzineCountobject);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.PrecisionPower);
			mInGameHudManagerRef.HideHudObject(InGameHudManager.HudObjects.ReloadPower);
			break;
		}
	}
	#endregion

	#region Private Member
	/// <summary>
	/// Crowd AI whose state is reset to FirstState at the final tutorial step.
	/// </summary>
	[SerializeField]CrowdAI _CrowdAIRef;
	[SerializeField]List<FTUEObjectContainer> _FTUEObjectContainerList = new List<FTUEObjectContainer>();
	#endregion
}
