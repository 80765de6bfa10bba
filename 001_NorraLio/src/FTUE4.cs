/*
 * Hides the tutorial-controlled HUD elements when the player reaches "Location_0" while the step
 * counter is still 0, first finding an InGameHudManager by type if none has been assigned.
 * FTUE7Step2 logs step 2 of the "FTUE <7>" analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NorraLio.GameStateMachine;

public class FTUE4 : MonoBehaviour 
{
	#region Public Member
	public InGameHudManager InGameHudManagerRef
	{
		get{return mInGameHudManagerRef;}
		set{mInGameHudManagerRef = value;}
	}
	#endregion

	#region Private Methods
	private InGameHudManager mInGameHudManagerRef;

	private float Timespent;
	
	private int mTutorialActionCounter;

	#endregion

	#region Internal Methods
	void Start()
	{
	}

	/// <summary>
	/// Listens for arrival events only while enabled; OnDisable removes the same handler.
	/// </summary>
	void OnEnable()
	{
		DirectionalNavigationHandler.OnLocationReached += CbOnLocationReached;
	}

	void OnDisable()
	{
		DirectionalNavigationHandler.OnLocationReached -= CbOnLocationReached;
	}
		
	void CbOnLocationReached(string id_)
	{
		if (id_ == "Location_0") 
		{
			if(mInGameHudManagerRef == null && FindObjectOfType<InGameHudManager>() != null)
			{
				mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();	
			}
		}
		// Step 0 runs on every Location_0 arrival while the counter is 0, and it needs the HUD
		// manager found above or set through the property.
		if (mTutorialActionCounter == 0 && id_ == "Location_0") 
		{
			UpdateFTUE ();
		} 
	}

	void UpdateFTUE()
	{
		switch(mTutorialActionCounter)
		{
		case 0:
			HideAllHideObject();
			break;
		}
	}

	void CbOnUIEnterAnimationStarted()
	{
		if(StateController.Instance.CurrentState == UIScreenState.HUD && mInGameHudManagerRef == null && FindObjectOfType<InGameHudManager>() != null)
		{
			mInGameHudManagerRef = FindObjectOfType<InGameHudManager>();
		}
	}
	void Update () 
	{
		Timespent += Time.deltaTime;		
	}

	/// <summary>
	/// Hides the same ten HUD elements that FTUE3 clears at the start of each of its steps.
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

	public void FTUE7Step2()
	{
		CommonAnalyticAdapter.Instance.LogEventWithParams ("FTUE <7>",
			new Dictionary<string, object>() {
				{ "Step", 2}
			});
	}
	#endregion
}
