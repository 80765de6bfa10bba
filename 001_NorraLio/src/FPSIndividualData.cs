/*
 * While this hand is enabled, it moves the selected hero's bracelet, gun and melee objects onto
 * anchor transforms of the hand, and it sends them back when the hand is disabled. OnEnable also
 * copies the gun position, rotation and scale set here onto FpsHandler's hand-with-gun transform.
 * A flag keeps loads and unloads alternating, so no object is taken out twice or returned twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSIndividualData : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Looked up once in OnEnable from the selected hero. If that hero has no HeroIndividualData,
    /// the field stays null and nothing is moved or returned.
    /// </summary>
    HeroIndividualData mHeroIndividualDataRef;

    [SerializeField]
    private GameObject _RHandObj;

    [SerializeField]
    private Avatar _FPSAvatar;

    [SerializeField]
    private Vector3 _GunPosition;

    [SerializeField]
    private Vector3 _GunRotation;

    [SerializeField]
    private Vector3 _GunScale;

    /// <summary>
    /// True between a load and its matching unload.
    /// </summary>
    bool mIsDynamicObjectOnHand = false;

    /// <summary>
    /// Each listed type is sent to its own anchor in the hand's PropsPositionData.
    /// </summary>
    List<HeroIndividualData.DynamicObjectType> mFPSDynamicObjectList = new List<HeroIndividualData.DynamicObjectType>()
                                                                        { HeroIndividualData.DynamicObjectType.Bracelet,
                                                                          HeroIndividualData.DynamicObjectType.Gun,
                                                                          HeroIndividualData.DynamicObjectType.Melee
                                                                        };

    #endregion

    #region properties
    public Vector3 GunPosition
    {
        get { return _GunPosition; }
    }
    public Vector3 GunRotation
    {
        get { return _GunRotation; }
    }

    public Vector3 GunScale
    {
        get { return _GunScale; }
    }
    #endregion

    #region unity functions
    void OnEnable()
    {
        if (mHeroIndividualDataRef == null)
        {
            mHeroIndividualDataRef = (GameHeroManager.Instance.CurrSelected).GetComponent<HeroIndividualData>();
        }

        if(mHeroIndividualDataRef != null)
        {
            LoadDynamicObjectTOFps();
        }

        // Needs FpsHandler.Instance and its HandWithSelectedGunTrans, which FpsHandler.OnEnable
        // assigns. The values are local, so they are relative to that transform's parent.
        FpsHandler.Instance.HandWithSelectedGunTrans.localPosition = GunPosition;
        FpsHandler.Instance.HandWithSelectedGunTrans.localEulerAngles = GunRotation;
        FpsHandler.Instance.HandWithSelectedGunTrans.localScale = GunScale;
        
    }

    void OnDisable()
    {
        if (mHeroIndividualDataRef != null)
        {
            UnloadDynamicObjectTOFps();
        }
    }
    #endregion

    #region user callbacks
    public void LoadDynamicObjectTOFps()
    {
        // A repeated load without an unload returns here and leaves objects already on the hand
        // alone.
        if (mIsDynamicObjectOnHand)
            return;

        for (int i = 0; i < mFPSDynamicObjectList.Count; i++)
        {
            switch(mFPSDynamicObjectList[i])
            {
                case HeroIndividualData.DynamicObjectType.Bracelet:
                    // _RHandObj must carry PropsPositionData; the anchor's ParentTransform becomes
                    // the object's new parent.
                    mHeroIndividualDataRef.TakeOutFromOriginalParent(HeroIndividualData.DynamicObjectType.Bracelet, _RHandObj.GetComponent<PropsPositionData>().BraceletLocation.ParentTransform);
                    break;

                case HeroIndividualData.DynamicObjectType.Gun:
                    mHeroIndividualDataRef.TakeOutFromOriginalParent(HeroIndividualData.DynamicObjectType.Gun, _RHandObj.GetComponent<PropsPositionData>().GunLoaction.ParentTransform);
                    break;

                case HeroIndividualData.DynamicObjectType.Melee:
                    mHeroIndividualDataRef.TakeOutFromOriginalParent(HeroIndividualData.DynamicObjectType.Melee, _RHandObj.GetComponent<PropsPositionData>().MeleeLocation.ParentTransform);
                    break;
            }
        }

        mIsDynamicObjectOnHand = true;
    }

    public void UnloadDynamicObjectTOFps()
    {
        // Mirrors the load guard, so an unload without a prior load does nothing.
        if (!mIsDynamicObjectOnHand)
            return;

        for(int i = 0; i < mFPSDynamicObjectList.Count; i++)
        {
            switch(mFPSDynamicObjectList[i])
            {
                case HeroIndividualData.DynamicObjectType.Bracelet:
                    mHeroIndividualDataRef.GetBackToOriginalParent(HeroIndividualData.DynamicObjectType.Bracelet);
                    break;

                case HeroIndividualData.DynamicObjectType.Gun:
                    mHeroIndividualDataRef.GetBackToOriginalParent(HeroIndividualData.DynamicObjectType.Gun);
                    break;

                case HeroIndividualData.DynamicObjectType.Melee:
                    mHeroIndividualDataRef.GetBackToOriginalParent(HeroIndividualData.DynamicObjectType.Melee);
                    break;
            }
        }

        mIsDynamicObjectOnHand = false;
    }

    /// <summary>
    /// FPSHandManager reads this to set its Animator's avatar.
    /// </summary>
    public Avatar GetAvatar()
    {
        return _FPSAvatar;
    }

    #endregion

}
