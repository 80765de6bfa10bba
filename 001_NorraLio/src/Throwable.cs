/*
 * Defines a pickable throwable item that derives from Collectables. When _Icon is set, it creates
 * an icon from that prefab under the same parent, with PickThrowable.Target pointing back at this
 * item. CanPick moves and shows the icon and marks the item pickable. OnSelect stores the item in
 * the hero's ThrowableWeaponDict under its type and makes it inert. While enabled, it listens to
 * game-over and melee-state static events: the icon hides during melee and at game over. After
 * melee it reappears only if the game is not over and CanPick was called.
 */
using UnityEngine;
using DG.Tweening;

public class Throwable : Collectables
{
	#region Enums

	/// <summary>
	/// None is the last value and serves in ReachableLocation's conditions as "no throwable
	/// required".
	/// </summary>
	public enum ThrowableType
	{
		Bottle,
		Knife,
		Banana,
		Brick,
		Coconut,
		Wrench,
		Suitcase,
		Mobile,
		None
	};

	#endregion

	[SerializeField]
	private bool 			_CanBounce;
	public 	 bool 			CanBounce{ get { return _CanBounce; } }

	[SerializeField]
	private ThrowableType   _Type;
	public  ThrowableType   TypeObject{get{ return _Type; } set{_Type = value;}}

	[SerializeField]
	private GameObject 		_Icon;
	public  GameObject 		mIcon;
	private MissionManager  mMissionManagerRef;
	public  MissionManager  MissionManagerRef
	{
		get
		{
			if ( mMissionManagerRef == null)
			{
				mMissionManagerRef = FindObjectOfType<MissionManager> ();
			}

			return mMissionManagerRef;
		}
		set
		{
			mMissionManagerRef = value;
		}
	}

	private bool  			canPick;

	private void Awake ()
	{
		if (_Icon != null)
		{
			mIcon = Instantiate (_Icon) as GameObject;
			mIcon.transform.SetParent (transform.parent);
			// The icon sits 0.2 units above the item, with no rotation and at a quarter scale.
			mIcon.transform.position = transform.position + ((Vector3.up / 5.0f));
			mIcon.transform.rotation = Quaternion.identity;
			mIcon.transform.localScale = Vector3.one / 4.0f;
			// The icon prefab must carry a PickThrowable component.
			mIcon.GetComponent<PickThrowable> ().Target = this;
			mIcon.SetActive (false);
		}
	}

	private void Start()
	{
		if (_Icon != null)
		{
			mIcon = Instantiate (_Icon) as GameObject;
			mIcon.transform.SetParent (transform.parent);
			mIcon.transform.position = transform.position + ((Vector3.up / 5.0f));
			mIcon.transform.rotation = Quaternion.identity;
			mIcon.transform.localScale = Vector3.one / 4.0f;
			mIcon.GetComponent<PickThrowable> ().Target = this;
			mIcon.SetActive (false);
		}
	}

	public void OnEnable()
	{
		MissionManager.OnGameOverEvent += cbGameOverEventReceiver;
		HeroScript.OnMeleeStateChangeEvent += cbMeleeStateChangeEventReceiver;
	}

	public void OnDisable()
	{
		MissionManager.OnGameOverEvent -= cbGameOverEventReceiver;
		HeroScript.OnMeleeStateChangeEvent -= cbMeleeStateChangeEventReceiver;
	}

	public void OnSelect()
	{
		// The weapon entry for a type is created the first time that type is picked; later items
		// of the same type join that entry.
		if (!Hero.ThrowableWeaponDict.ContainsKey(_Type))
		{
			Hero.ThrowableWeaponDict.Add (_Type, new HeroScript.WeaponThrowable(_Type));
		}

		// Stops physics and collision and deactivates the object before storing it, so the stored
		// GameObject stays inert in the hero's inventory.
		enabled 									= false;
		GetComponent<Rigidbody> ().isKinematic 		= true;
		GetComponent<BoxCollider> ().enabled 		= false;
		gameObject.SetActive (false);
		Hero.ThrowableWeaponDict [_Type].Add (gameObject);
	}

	public void CanPick()
	{
		if (_Icon != null)
		{
			// Guarded by _Icon because mIcon is created only when _Icon is set.
			mIcon.transform.position = transform.position + ((Vector3.up / 5.0f));
			mIcon.transform.rotation = Quaternion.identity;
		}

		// Skipped when no icon was created.
		if (mIcon != null)
		{
			mIcon.SetActive (true);
		}
		// Remembered so that the icon can reappear after melee ends.
		canPick 				= true;
	}

	private void cbGameOverEventReceiver()
	{
		if (mIcon != null)
		{
			mIcon.SetActive (false);
		}
	}

	private void cbMeleeStateChangeEventReceiver(HeroScript.MeleeState state_)
	{
		switch (state_)
		{
			case  HeroScript.MeleeState.START:
				{
					if (mIcon != null)
					{
						mIcon.SetActive (false);
					}
				}
				break;

			case HeroScript.MeleeState.END:
				{
					// The icon reappears only when the game is not over, CanPick has run and an
					// icon exists.
					if (!MissionManagerRef.GameOver && canPick && mIcon != null)
					{
						mIcon.SetActive (true);
					}
				}
				break;
		}
	}
}
