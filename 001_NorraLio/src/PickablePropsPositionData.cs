/*
 * Turns two inspector-set lists into lookup tables that give, for each throwable type and each
 * utility type, the transform its prop should be parented to. Awake builds both dictionaries, and
 * the read-only properties return them, so they are null until Awake has run. PropsPositionData
 * creates a prefab carrying this component and reads the tables from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickablePropsPositionData : MonoBehaviour
{
	[SerializeField]
	List<ThrowablePropLocation> _ThrowablePropLocationList = null;

	Dictionary<Throwable.ThrowableType, ThrowablePropLocation> mThrowablePropDict;

	[SerializeField]
	List<UtilityPropLocation> _UtilityPropLocationList = null;

	Dictionary<UtilityItem.UtilityType, UtilityPropLocation> mUtilityPropDict;

	public Dictionary<Throwable.ThrowableType, ThrowablePropLocation> ThrowablePropDict { get { return mThrowablePropDict; } }

	public Dictionary<UtilityItem.UtilityType, UtilityPropLocation> UtilityPropDict { get { return mUtilityPropDict; } }

	void Awake()
	{
		mThrowablePropDict = new Dictionary<Throwable.ThrowableType, ThrowablePropLocation>();

		// Dictionary.Add throws on a key it already holds, so two list entries with the same type
		// stop Awake at that point, and any table not yet built stays null.
		foreach(ThrowablePropLocation eachData in _ThrowablePropLocationList)
		{
			mThrowablePropDict.Add(eachData.ThrowableTypeObj, eachData);
		}

		mUtilityPropDict = new Dictionary<UtilityItem.UtilityType, UtilityPropLocation>();

		foreach(UtilityPropLocation eachData in _UtilityPropLocationList)
		{
			mUtilityPropDict.Add(eachData.UtilityTypeObj, eachData);
		}
	}

	[System.Serializable]
	public class ThrowablePropLocation
	{
		[SerializeField]
		Transform _ParentTransform;

		[SerializeField]
		Throwable.ThrowableType _ThrowableTypeObj;

		public Transform ParentTransform { get { return _ParentTransform; } set { _ParentTransform = value; } }

		public Throwable.ThrowableType ThrowableTypeObj { get { return _ThrowableTypeObj; } set { _ThrowableTypeObj = value; } }
	}

	[System.Serializable]
	public class UtilityPropLocation
	{
		[SerializeField]
		Transform _ParentTransform;

		[SerializeField]
		UtilityItem.UtilityType _UtilityTypeObj;

		public Transform ParentTransform { get { return _ParentTransform; } set { _ParentTransform = value; } }

		public UtilityItem.UtilityType UtilityTypeObj { get { return _UtilityTypeObj; } set { _UtilityTypeObj = value; } }
	}
}
