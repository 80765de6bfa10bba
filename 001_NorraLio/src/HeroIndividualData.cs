/*
 * Spawns a hero's hand props (bracelet, melee weapon, gun) at the locations given by a
 * PropsPositionData on the right-hand props parent, and remembers where each one was created. In
 * Start, one prop is created for each enum value that has a location, and each is recorded in a
 * list with its type and original parent. Callers look props up by type to move them to another
 * parent, return them, or toggle their original holders. Throwable and utility holders are instead
 * toggled through the PropsPositionData dictionaries. Until Start has run, the list is empty, so
 * type lookups return null and the move and toggle methods do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using NorraLio.GameStateMachine;

public class HeroIndividualData : MonoBehaviour 
{
    /// <summary>
    /// LoadDynamicObjectContainer casts each index from 0 up to the value count back to this enum,
    /// so the values must stay contiguous from 0.
    /// </summary>
    public enum DynamicObjectType
    {
        Bracelet = 0,
        Melee,
        Gun,
        Hand,
    }

    [SerializeField]
    private GameObject _RightHandPropsParent;
    [SerializeField]
    private GameObject _FPSHand;
    [SerializeField]
    private GameObject _LeftHandParent;
    [SerializeField]
    private GameObject _GoggleParent;
    [SerializeField]
    private GameObject _UpgradeScreenFocusPointPrefab;

    [SerializeField]
    private Avatar _CharacterAvatar;       

   	/// <summary>
   	/// Pairs a spawned prop with its type and the transform it was created under, so it can be put
   	/// back there after being moved.
   	/// </summary>
   	[System.Serializable]
    public class DynamicObjectContainer
    {
        [SerializeField]
        private DynamicObjectType mDynamicObjectType;
        [SerializeField]
        private Transform mOrgParent;
        [SerializeField]
        private GameObject mDynamicObjectRef;

        public DynamicObjectContainer(DynamicObjectType dynamicObjectType_, Transform orgParent_, GameObject dynamicObject_)
        {
            mDynamicObjectType = dynamicObjectType_;
            mOrgParent = orgParent_;
            mDynamicObjectRef = dynamicObject_;
        }

        public DynamicObjectType DynamicObjectTypeEnum
        {
            get
            {
                return mDynamicObjectType;
            }
            set
            {
                mDynamicObjectType = value;
            }

        }
        public Transform OrgParent
        {
            get
            {
                return mOrgParent;
            }
            set
            {
                mOrgParent = value;
            }

        }
        public GameObject DynamicObjectRef
        {
            get
            {
                return mDynamicObjectRef;

            }
            set
            {
                mDynamicObjectRef = value;
            }
        }
    }
    
    /// <summary>
    /// Filled once in Start with one entry per spawned prop. Lookups scan it in order, and the
    /// first matching type wins.
    /// </summary>
    private List<DynamicObjectContainer> mDynamicObjectContainerList = new List<DynamicObjectContainer>();
    
    public GameObject LeftHandParent {get{return _LeftHandParent;}}
    public GameObject GoggleParent { get { return _GoggleParent; } set { _GoggleParent = value; } }
    public GameObject UpgradeScreenFocusPointPrefab { get { return _UpgradeScreenFocusPointPrefab; } set { _UpgradeScreenFocusPointPrefab = value; } }
    public GameObject FPSHandPrefab { get { return _FPSHand; } set { _FPSHand = value; } }
    public GameObject PropsParent { get { return _RightHandPropsParent; } }

    void Start () 
    {
        LoadDynamicObjectContainer();
    }
    
    /// <summary>
    /// Returns the spawned instance, not the prefab. It returns null for Hand, or when called
    /// before Start.
    /// </summary>
    public GameObject GetDyniamicTypeOriginalObject(DynamicObjectType type_)
    {
        for(int i=0; i<mDynamicObjectContainerList.Count;i++)
        {
            if(type_ == mDynamicObjectContainerList[i].DynamicObjectTypeEnum)
            {
                return mDynamicObjectContainerList[i].DynamicObjectRef;
            }
        }
        return null;
    }

    private void LoadDynamicObjectContainer()
    {
        // The loop count comes from the enum itself, so a new enum value gets no prop unless a
        // case is added here.
        for(int i=0, length = (int)System.Enum.GetValues(typeof(DynamicObjectType)).Length; i<length;i++)
        {
            switch((DynamicObjectType)i)
            {
                case DynamicObjectType.Bracelet:
                {
                    InstantiateDyanamicObject(
                        _RightHandPropsParent.GetComponent<PropsPositionData>().BraceletLocation.ParentTransform,
                        _RightHandPropsParent.GetComponent<PropsPositionData>().BraceletLocation.PrefabObject,
                        (DynamicObjectType)i);
                }
                break;
                case DynamicObjectType.Melee:
                {
                    InstantiateDyanamicObject(
                        _RightHandPropsParent.GetComponent<PropsPositionData>().MeleeLocation.ParentTransform,
                        _RightHandPropsParent.GetComponent<PropsPositionData>().MeleeLocation.PrefabObject,
                        (DynamicObjectType)i);
                }
                break;
                case DynamicObjectType.Gun:
                {
                    InstantiateDyanamicObject(
                        _RightHandPropsParent.GetComponent<PropsPositionData>().GunLoaction.ParentTransform,
                        _RightHandPropsParent.GetComponent<PropsPositionData>().GunLoaction.PrefabObject,
                        (DynamicObjectType)i);
                }
                break;
                // Hand has no location to spawn from, so it never gets a list entry.
                case DynamicObjectType.Hand:
                break;
            }
        }
    }

    private void InstantiateDyanamicObject(Transform parent_, GameObject prefab_, DynamicObjectType dyanmicObjectType_)
    {
        // The prop is spawned at the world origin. Setting transform.parent keeps its world
        // position, so the local resets below are what snap it onto the location.
        GameObject dynamicObject = Instantiate(prefab_, Vector3.zero, Quaternion.identity) as GameObject;
        dynamicObject.transform.parent = parent_;
        dynamicObject.transform.localPosition = Vector3.zero;
        dynamicObject.transform.localRotation = Quaternion.identity;
        dynamicObject.transform.localScale = Vector3.one;

        // The parent passed in is recorded as the place GetBackToOriginalParent returns the prop
        // to.
        mDynamicObjectContainerList.Add(new DynamicObjectContainer(dyanmicObjectType_, parent_, dynamicObject));
    }

    #region FUNCTIONS

    /// <summary>
    /// Undoes TakeOutFromOriginalParent: reattaches each entry of this type to its recorded parent
    /// and resets position, rotation and scale.
    /// </summary>
    public void GetBackToOriginalParent(DynamicObjectType dynamicObjecType_)
    {
        for(int i=0;i<mDynamicObjectContainerList.Count;i++)
        {
            if(dynamicObjecType_ == mDynamicObjectContainerList[i].DynamicObjectTypeEnum)
            {
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.parent = mDynamicObjectContainerList[i].OrgParent;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localPosition = Vector3.zero;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localRotation = Quaternion.identity;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Moves the prop with the same local reset, while its original parent stays recorded for the
    /// return trip.
    /// </summary>
    public void TakeOutFromOriginalParent(DynamicObjectType dynamicObjectType_, Transform newParent_)
    {
        for(int i=0; i<mDynamicObjectContainerList.Count; i++)
        {
            if(dynamicObjectType_== mDynamicObjectContainerList[i].DynamicObjectTypeEnum)
            {
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.parent = newParent_;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localPosition = Vector3.zero;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localRotation = Quaternion.identity;
                mDynamicObjectContainerList[i].DynamicObjectRef.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Toggles the original parent object, not the prop, so a prop moved to another parent is not
    /// shown or hidden by this call.
    /// </summary>
    public void ActivateDynamicObject(DynamicObjectType type_)
    {
        for (int i = 0; i < mDynamicObjectContainerList.Count; i++)
        {
            if (type_ == mDynamicObjectContainerList[i].DynamicObjectTypeEnum)
            {
                mDynamicObjectContainerList[i].OrgParent.gameObject.SetActive(true);
            }
        }

    }

    public void DeactivateDynamicObject(DynamicObjectType type_)
    {
        for (int i = 0; i < mDynamicObjectContainerList.Count; i++)
        {
            if (type_ == mDynamicObjectContainerList[i].DynamicObjectTypeEnum)
            {
                mDynamicObjectContainerList[i].OrgParent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Throwable and utility props are not in the list. Their holders are looked up on every call,
    /// through the PropsPositionData dictionaries indexed by type.
    /// </summary>
    public void ActivateThrowableObject(Throwable.ThrowableType type_)
    {
        _RightHandPropsParent.GetComponent<PropsPositionData>().PickablePropsPositionDataRef.ThrowablePropDict[type_].ParentTransform.gameObject.SetActive(true);
    }

    public void DeactivateThrowableObject(Throwable.ThrowableType type_)
    {
        _RightHandPropsParent.GetComponent<PropsPositionData>().PickablePropsPositionDataRef.ThrowablePropDict[type_].ParentTransform.gameObject.SetActive(false);
    }

    public void ActivateUtilityObject(UtilityItem.UtilityType type_)
    {
        _RightHandPropsParent.GetComponent<PropsPositionData>().PickablePropsPositionDataRef.UtilityPropDict[type_].ParentTransform.gameObject.SetActive(true);
    }

    public void DeActivateUtilityObject(UtilityItem.UtilityType type_)
    {
        _RightHandPropsParent.GetComponent<PropsPositionData>().PickablePropsPositionDataRef.UtilityPropDict[type_].ParentTransform.gameObject.SetActive(false);
    }

    public Avatar GetAvatar()
    {
        return _CharacterAvatar;
    }

    #endregion
}
