/*
 * Stores inspector-set pairs of prefab and parent transform for the gun, bracelet and melee props.
 * When _IsPickable is set, Awake also creates a child from a prefab, and that child's
 * PickablePropsPositionData supplies per-type parents for throwables and utilities.
 */
using UnityEngine;

public class PropsPositionData : MonoBehaviour
{
	[SerializeField]
	LocationData _GunLoaction = null;

	[SerializeField]
	LocationData _BraceletLocation = null;

	[SerializeField]
	LocationData _MeleeLocation = null;

	PickablePropsPositionData mPickablePropsPositionDataRef;

	[SerializeField]
	bool _IsPickable;

	[SerializeField]
	GameObject _PickableParentPrefab;

	public LocationData GunLoaction { get { return _GunLoaction; } }
	public LocationData BraceletLocation { get { return _BraceletLocation; } }
	public LocationData MeleeLocation { get { return _MeleeLocation; } }

	void Awake()
	{
		if (_IsPickable) {
			// Setting transform.parent keeps the world position, so the local position, rotation
			// and scale are reset afterwards. That puts the child exactly at this object's origin,
			// with its orientation and unit scale.
			GameObject parentObj = Instantiate (_PickableParentPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			parentObj.transform.parent = transform;

			parentObj.transform.localPosition = Vector3.zero;
			parentObj.transform.localScale = Vector3.one;
			parentObj.transform.localEulerAngles = Vector3.zero;

			// GetComponent returns null if the prefab lacks the component, and when _IsPickable is
			// false the reference stays null unless the setter assigns one.
			mPickablePropsPositionDataRef = parentObj.GetComponent<PickablePropsPositionData> ();
		}
	}

	public PickablePropsPositionData PickablePropsPositionDataRef { get{ return mPickablePropsPositionDataRef; } set { mPickablePropsPositionDataRef = value; } }

	[System.Serializable]
	public class LocationData
	{
		[SerializeField]
		GameObject _Prefab;

		[SerializeField]
		Transform _Parent;

		public GameObject PrefabObject
		{
			get { return _Prefab; }
			set { _Prefab = value; }
		}

		public Transform ParentTransform
		{
			get { return _Parent; }
			set { _Parent = value; }
		}
	}
}
