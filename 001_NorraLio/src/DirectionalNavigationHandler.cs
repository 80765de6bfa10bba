/*
 * Holds the player's current and previous ReachableLocation and two static delegates that carry
 * selection and arrival events across the scene. Start gives the parent Canvas the CamHandler's
 * main camera and caches the HeroScript. It then sets current and previous to the spawn location,
 * or to the start location when no spawn is set, and spawns the hero. ReachableLocation.cbSelected
 * later moves current into previous and raises OnLocationSelected. PlayerReachedAtDestination
 * raises OnLocationReached and lets the current location notify its receivers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectionalNavigationHandler : MonoBehaviour 
{
	#region [DELEGATE]
		public delegate void OnLocationReachedDelegate(string id_);
		/// <summary>
		/// Static, so all subscribers in the scene share one invocation list; this handler's own
		/// receivers are attached only while it is enabled.
		/// </summary>
		public static OnLocationReachedDelegate OnLocationReached;

		public delegate void OnLocationSelectedDelegate(Vector3 point_);
		public static OnLocationSelectedDelegate OnLocationSelected;
	#endregion [DELEGATE]

	[SerializeField]
	private ReachableLocation 		_SpwanLocation;
	public  ReachableLocation  		SpwanLocation{ get { return _SpwanLocation; }}

	[SerializeField]
	private ReachableLocation 		_StartLoation;
	public  ReachableLocation  		StartLoation{ get { return _StartLoation; }}

	private ReachableLocation       mCurrPlayerLocation;
	public  ReachableLocation       CurrPlayerLocation{ get { return mCurrPlayerLocation; }set{ mCurrPlayerLocation = value; }}

	private ReachableLocation       mPrePlayerLocation;
	public  ReachableLocation       PrePlayerLocation{ get { return mPrePlayerLocation; }set{ mPrePlayerLocation = value; }}

	private HeroScript              mHeroRef;
	public  HeroScript              HeroRef{ get { return mHeroRef; }set{ mHeroRef = value; }}

	private void OnEnable()
	{
		OnLocationSelected += cbLocationSelectedEventReceiver;
		OnLocationReached  += cbLoationReachedEventReceiver;
	}

	private void OnDisable()
	{
		OnLocationSelected -= cbLocationSelectedEventReceiver;
		OnLocationReached  -= cbLoationReachedEventReceiver;
	}

	private void Start()
	{
		GetComponentInParent<Canvas>().worldCamera = FindObjectOfType<CamHandler>().CameraMain;
		mHeroRef = FindObjectOfType<HeroScript>();

		// Both branches set previous equal to current, so the first selection has a previous
		// location to store.
		if(SpwanLocation != null)
		{
			mCurrPlayerLocation = SpwanLocation;
			mPrePlayerLocation  = SpwanLocation;
			mHeroRef.SpwanPlayer ();
		}
		else
		{
			mCurrPlayerLocation = StartLoation;
			mPrePlayerLocation  = StartLoation;
			mHeroRef.SpwanPlayer ();
		}
	}

	public void cbLocationSelectedEventReceiver(Vector3 point)
	{
	}

	public void cbLoationReachedEventReceiver(string id_)
	{
	}

	public void PlayerReachedAtDestination()
	{
		if (OnLocationReached != null)
		{
			// Listeners receive the location as its GameObject name, not as a reference.
			OnLocationReached(CurrPlayerLocation.gameObject.name);
		}
		CurrPlayerLocation.PlayerReached ();

		try
		{

		}
		catch (System.Exception error) 
		{
			Debug.Log ("PlayerReachedAtDestination error:" + error.ToString ());
		}
	}

	public void TurnOffArrowGraphic()
	{
		// Every LocationList entry must carry a ReachableLocation; setting false only blocks the
		// arrow, and the timer, pickable and crowd checks still run each frame.
		for (int i = 0; i < CurrPlayerLocation.LocationList.Count; i++)
		{
			CurrPlayerLocation.LocationList[i].GetComponent<ReachableLocation> ().HandleArrowCondition = false;
		}
	}

	public void TurnOnArrowGraphic()
	{
		for (int i = 0; i < CurrPlayerLocation.LocationList.Count; i++)
		{
			CurrPlayerLocation.LocationList[i].GetComponent<ReachableLocation> ().HandleArrowCondition = true;
		}
	}
}
