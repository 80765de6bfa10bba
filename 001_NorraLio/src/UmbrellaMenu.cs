/*
 * Drives the umbrella weapon menu: a gun button plus collectable slot buttons, one per child of
 * _Collectableparent gathered in Awake. While enabled it listens to the hero's throwable and
 * utility update events. It keeps mWeaponDataContainerList in pickup order and raises the static
 * OnUmbrellaButtonClickedEvent to request weapon switches, and the button handlers raise that same
 * event. Whether a button counts as selected is read from HeroScriptRef.CurrWeapon rather than
 * stored here. UpdateWeaponButton copies the list onto the slots by index, then recolours selected
 * and unselected buttons; it runs after each inventory change and on show.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

public class UmbrellaMenu : MonoBehaviour
{

    /// <summary>
    /// Set by ShowUmBrella and HideUmBrella. It tracks the requested state as soon as they are
    /// called, before any scale tween finishes.
    /// </summary>
    private bool mIsUmbrellaShow;

    public bool IsUmbrellaShow
    {
        get { return mIsUmbrellaShow; }
        set { mIsUmbrellaShow = value; }
    }
    private HeroScript mHeroScriptRef;
    /// <summary>
    /// On first read it searches the scene for a HeroScript and caches it. Every selection check
    /// and the game-over test read the hero through this property.
    /// </summary>
    public HeroScript HeroScriptRef
    {
        get
        {
            if (mHeroScriptRef == null)
            {
                mHeroScriptRef = FindObjectOfType<HeroScript>();
            }
            return mHeroScriptRef;
        }
    }
    /// <summary>
    /// Inspector-filled pairing of a throwable type with the icon sprite shown in a slot holding
    /// that type. UpdateWeaponButton takes the first entry whose type matches.
    /// </summary>
    [System.Serializable]
    public class ThrowableIconContainer
    {
        [SerializeField]
        private Sprite _IconSprite;
        [SerializeField]
        private Throwable.ThrowableType _ThrowableType;

        public Sprite IconSprite
        {
            get { return _IconSprite; }
            set { _IconSprite = value; }
        }

        public Throwable.ThrowableType ThrowableTypeComponent
        {
            get { return _ThrowableType; }
            set { _ThrowableType = value; }
        }
        
    }

    [SerializeField]
    List<ThrowableIconContainer> _ThrowableIconContainerList;

    /// <summary>
    /// Utility counterpart of ThrowableIconContainer, looked up the same way by UtilityType.
    /// </summary>
    [System.Serializable]
    public class UtilityIconContainer
    {
        [SerializeField]
        private Sprite _IconSprite;
        [SerializeField]
        private UtilityItem.UtilityType _UtilityType;

        public Sprite IconSprite
        {
            get { return _IconSprite; }
            set { _IconSprite = value; }
        }

        public UtilityItem.UtilityType UtilityTypeComponent
        {
            get { return _UtilityType; }
            set { _UtilityType = value; }
        }

    }

    [SerializeField]
    List<UtilityIconContainer> _UtilityIconContainerList;

    //--------------------------Data Tale/Logic Handling---------------------
    [System.Serializable]
    public class CollectableSlotContainer
    {
        /// <summary>
        /// Each CollectableSlotContainer holds the UI pieces of one slot button: the button object,
        /// its background image, its Icon child image and its Text_Count child. LoadData builds one
        /// per child of _Collectableparent.
        /// </summary>
        [SerializeField]
        private Image mBGImage;
        [SerializeField]
        private Image mIconImage;
        [SerializeField]
        private GameObject mText;
        [SerializeField]
        private GameObject mMainButtonobject;

        public CollectableSlotContainer(GameObject mainObject_, Image bgImage_, Image iconImage_, GameObject textObj_)
        {
            BGImage = bgImage_;
            IconImage = iconImage_;
            TextComponent = textObj_;
            MainButtonobject = mainObject_;
        }

        public Image BGImage
        {
            get { return mBGImage; }
            set { mBGImage = value; }
        }

        public Image IconImage
        {
            get { return mIconImage; }
            set { mIconImage = value; }
        }

        public GameObject TextComponent
        {
            get { return mText; }
            set { mText = value; }
        }

        public GameObject MainButtonobject
        {
            get { return mMainButtonobject; }
            set { mMainButtonobject = value; }
        }
    }



    /// <summary>
    /// Slot i displays weapon entry i, so slot order follows the child order under
    /// _Collectableparent.
    /// </summary>
    [SerializeField]
    List<CollectableSlotContainer> mCollectableSlotContainerList = new List<CollectableSlotContainer>();

    /// <summary>
    /// One held throwable or utility item: its weapon type, a boxed ThrowableType or UtilityType as
    /// subtype, and the latest count reported by its update event.
    /// </summary>
    [System.Serializable]
    public class WeaponDataContainer
    {
        [SerializeField]
        private HeroScript.WeaponType mWeaponType;
        [SerializeField]
        private object mSubTypeObject;
        [SerializeField]
        private int mCount;

        public WeaponDataContainer(HeroScript.WeaponType weaponType_, object subTypeObject_, int count_)
        {
            WeaponTypeComponent = weaponType_;
            SubTypeObject = subTypeObject_;
            CollectCount = count_;
        }

        public HeroScript.WeaponType WeaponTypeComponent
        {
            get { return mWeaponType; }
            set { mWeaponType = value; }
        }
        public object SubTypeObject
        {
            get { return mSubTypeObject; }
            set { mSubTypeObject = value; }
        }

        public int CollectCount
        {
            get { return mCount; }
            set { mCount = value; }
        }
    }

    /// <summary>
    /// Held items in pickup order. New types are appended and emptied ones removed, so later slots
    /// shift left when an earlier item runs out.
    /// </summary>
    [SerializeField]
    List<WeaponDataContainer> mWeaponDataContainerList = new List<WeaponDataContainer>();
    /// <summary>
    /// Static event raised with the weapon type to switch to and, for throwables and utilities, the
    /// boxed subtype; Gun and Melee pass null. Every raise here is guarded by a null check, so with
    /// no subscriber no switch is requested.
    /// </summary>
    public delegate void UmbrellaButtonClickDelegate(HeroScript.WeaponType weaponType_, object subType_);
    public static UmbrellaButtonClickDelegate OnUmbrellaButtonClickedEvent;



    //------------------Animation------------------
    [SerializeField]
    private GameObject _PrimaryObjects;
    [SerializeField]
    private GameObject _SecondryObjects;
    private Tween mUmbrellaPrimaryTween;
    private Tween mUmbrellaSecondaryTween;

    //---------------------------------------------
    [SerializeField]
    Image _GunBgImage;
    [SerializeField]
    Image _GunIconImage;
    [SerializeField]
    private GameObject _Collectableparent;
    [SerializeField]
    Sprite _WepaonButtonBgActiveSprite;
    [SerializeField]
    Sprite _WepaonButtonBgNonActiveSprite;

    /// <summary>
    /// Icon tint for the selected slot or gun button; mNonSelectedWeaponColor tints the others.
    /// </summary>
    Color32 mSelectedWeaponColor = new Color32((byte)238, (byte)153, (byte)72, (byte)255);
    Color32 mNonSelectedWeaponColor = new Color32((byte)183, (byte)178, (byte)146, (byte)255);



    /// <summary>
    /// Slots are collected in Awake so they exist before OnEnable subscribes to the inventory
    /// events that call UpdateWeaponButton.
    /// </summary>
    void Awake()
    {
        LoadData();
    }

    /// <summary>
    /// Subscribed only while enabled and removed in OnDisable, so the static events hold no
    /// reference to a disabled menu.
    /// </summary>
    void OnEnable()
    {
        HeroScript.WeaponThrowable.OnWeaponThrowableUpdateEvent += cbThrowableCollectEvenetReceiver;
        HeroScript.WeaponUtility.OnWeaponUtilityUpdateEvent += cbUtilityCollectEvenetReceiver;
    }

    void OnDisable()
    {
        HeroScript.WeaponThrowable.OnWeaponThrowableUpdateEvent -= cbThrowableCollectEvenetReceiver;
        HeroScript.WeaponUtility.OnWeaponUtilityUpdateEvent -= cbUtilityCollectEvenetReceiver;
    }

   /// <summary>
   /// Each child of _Collectableparent must have an Image plus children named Icon (with an Image)
   /// and Text_Count. Entries are appended, so calling this again would duplicate slots.
   /// </summary>
   void LoadData()
   {
        for (int i = 0; i < _Collectableparent.transform.childCount; ++i)
        {
            var child = _Collectableparent.transform.GetChild(i).gameObject;

            mCollectableSlotContainerList.Add(new CollectableSlotContainer(
                child,
                child.GetComponent<Image>(),
                child.transform.Find("Icon").GetComponent<Image>(),
                child.transform.Find("Text_Count").gameObject
                ));
        }
   }

    #region Button_Click

    /// <summary>
    /// Ignored once the mission is over. Pressing the gun while it is unselected plays the switch
    /// sound and requests Gun. Pressing it while the gun is already held requests Melee, but only
    /// in first-person view, outside reload, while aiming and with animator layer 0 not
    /// mid-transition.
    /// </summary>
    public void OnUmbGunButtonClicked()
    {
        if (HeroScriptRef.MissionManagerRef.GameOver)
        {
            return;
        }


        if (OnUmbrellaButtonClickedEvent != null)
        {
            if (IsWeaponAlreadySelected(HeroScript.WeaponType.Gun, null))
            {
                //if the weapon is already selected, input to switch the wepon in case of the Wepon being gun, switch to meele, because this is the umgun button

                //only allowed in fps mode while aiming.
                if (!HeroScriptRef.IsInFirstPersionView || HeroAnimData.IsInReloadState())
                    return;

                // IsInTransition(0) checks the base animator layer, so a switch during a blend is
                // refused.
                if (!FpsHandler.Instance.IsInAimState() || HeroScriptRef.Anim.IsInTransition(0))
                    return;

                OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
            }
            else
            {
                SoundManager.Instance.PlaySFXSound(SoundManager.SFX.WEAPON_SWITCH, false, 0.2f);
                OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Gun, null);
            }

            // Skipped by the early returns above, so a refused toggle leaves the buttons
            // unchanged.
            UpdateWeaponButton();
        }
    }

    /// <summary>
    /// Requests Melee only if it is not already current, and does not refresh the buttons itself.
    /// </summary>
    public void OnUmbrMeleeButtonClicked()
    {
        if (OnUmbrellaButtonClickedEvent != null)
        {
            if (!IsWeaponAlreadySelected(HeroScript.WeaponType.Melee, null))
            {
                OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
            }
        }
    }

    /// <summary>
    /// buttonIndex_ is 1-based: slot button 1 maps to weapon entry 0. Clicking the slot of the item
    /// already held requests Melee, acting as a toggle; otherwise that entry's type and subtype are
    /// requested. The buttons refresh even when no subscriber exists.
    /// </summary>
    public void OnUmbCollectableSlotButtonClicked(int buttonIndex_)
    {
        if (buttonIndex_ <= mWeaponDataContainerList.Count)
        {
            if (OnUmbrellaButtonClickedEvent != null)
            {
                if (IsWeaponAlreadySelected(mWeaponDataContainerList[buttonIndex_ - 1].WeaponTypeComponent, mWeaponDataContainerList[buttonIndex_ - 1].SubTypeObject))
                {
                    //if the weapon is already selected, input to switch the wepon in ca se of the Wepon being throwableor utility, switch to meele,

                    OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
                }
                else
                {
                    OnUmbrellaButtonClickedEvent(mWeaponDataContainerList[buttonIndex_ - 1].WeaponTypeComponent,
                                                 mWeaponDataContainerList[buttonIndex_ - 1].SubTypeObject);
                }

            }
        }
        UpdateWeaponButton();
    }

    /// <summary>
    /// Reads mCollectableSlotContainerList by the weapon-list index; items beyond the slot count
    /// are skipped.
    /// </summary>
    void UpdateWeaponButtonColor()
    {
        for (int i = 0; i < mWeaponDataContainerList.Count && i < mCollectableSlotContainerList.Count; ++i)
        {
            if (IsWeaponAlreadySelected(mWeaponDataContainerList[i].WeaponTypeComponent, mWeaponDataContainerList[i].SubTypeObject))
            {
                mCollectableSlotContainerList[i].BGImage.sprite = _WepaonButtonBgActiveSprite;
                mCollectableSlotContainerList[i].IconImage.color = (Color)mSelectedWeaponColor;
            }
            else
            {
                mCollectableSlotContainerList[i].BGImage.sprite = _WepaonButtonBgNonActiveSprite;
                mCollectableSlotContainerList[i].IconImage.color = (Color)mNonSelectedWeaponColor;
            }
        }

        // The gun has its own button outside the slot list, so it is coloured separately.
        if (IsWeaponAlreadySelected(HeroScript.WeaponType.Gun, null))
        {
            _GunBgImage.sprite = _WepaonButtonBgActiveSprite;
            _GunIconImage.color = (Color)mSelectedWeaponColor;
        }
        else
        {
            _GunBgImage.sprite = _WepaonButtonBgNonActiveSprite;
            _GunIconImage.color = (Color)mNonSelectedWeaponColor;
        }
    }

    //check for the already selected Weapon in HeroScript
    bool IsWeaponAlreadySelected(HeroScript.WeaponType weaponType_, object subType_)
    {
        // True when CurrWeapon has the same type and, for Throwable and Utility, the same subtype.
        // subType_ is unboxed to the enum matching weaponType_, so it must hold that enum for
        // those two types. Any type outside the four cases returns false.
        bool yes = false;
        //check for the weaponType only, since meele and gun do not have subType
        HeroScript.WeaponType tempWType = weaponType_;
        switch (tempWType)
        {
            case HeroScript.WeaponType.Gun:
                if (weaponType_ == HeroScriptRef.CurrWeapon.Type)
                {
                    yes = true;
                }
                break;
            case HeroScript.WeaponType.Melee:
                if (weaponType_ == HeroScriptRef.CurrWeapon.Type)
                {
                    yes = true;
                }
                break;
            case HeroScript.WeaponType.Throwable:
                // The type is checked first so that the cast of CurrWeapon to WeaponThrowable
                // below matches the current weapon.
                if (weaponType_ == HeroScriptRef.CurrWeapon.Type)
                {
                    //check the throwable Type since there are different types of throwable 
                    if ((Throwable.ThrowableType)subType_ == ((HeroScript.WeaponThrowable)HeroScriptRef.CurrWeapon).ThrowableType)
                        yes = true;
                }
                break;
            case HeroScript.WeaponType.Utility:
                if (weaponType_ == HeroScriptRef.CurrWeapon.Type)
                {
                    //check the utility Type since there are different types of utility 
                    if ((UtilityItem.UtilityType)subType_ == ((HeroScript.WeaponUtility)HeroScriptRef.CurrWeapon).UtilityType)
                        yes = true;
                }
                break;
        }

        return yes;
    }
    #endregion

    #region UmbrellaAnimation
    /// <summary>
    /// Refreshes the buttons before showing. The animated path snaps the scale to zero and tweens
    /// it to one over 0.2 s. SetUpdate(true) makes DOTween run the tween on unscaled time, so it
    /// still plays while Time.timeScale is 0.
    /// </summary>
    public void ShowUmBrella(bool animate_ = false)
    {
        UpdateWeaponButton();
        IsUmbrellaShow = true;
        if (animate_)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Mirror of ShowUmBrella. The menu is hidden by scaling it to zero, not by deactivating it, so
    /// the OnEnable subscriptions stay active.
    /// </summary>
    public void HideUmBrella(bool animate_ = false)
    {
        IsUmbrellaShow = false;
        if (animate_)
        {
            transform.localScale = Vector3.one;
            transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.Linear).SetUpdate(true);
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }


    IEnumerator PlayUmbrellaAnimation(Vector3 scaleVector_)
    {//UNUSED
        yield return null;
    }

    /// <summary>
    /// Walks every slot: slot i shows entry i's icon and count when i is within the weapon list,
    /// and is hidden otherwise. For example, three slots and two held items show slots 0 and 1 and
    /// hide slot 2. Colours are refreshed last.
    /// </summary>
    public void UpdateWeaponButton()
    {
        for (int i = 0; i < mCollectableSlotContainerList.Count; ++i)
        {
            if (i < mWeaponDataContainerList.Count)
            {
                mCollectableSlotContainerList[i].MainButtonobject.SetActive(true);

                if (mWeaponDataContainerList[i].WeaponTypeComponent == HeroScript.WeaponType.Throwable)
                {
                    // Find returns null when no icon container lists this subtype, so every
                    // collectable throwable type needs an entry in _ThrowableIconContainerList.
                    mCollectableSlotContainerList[i].IconImage.sprite = _ThrowableIconContainerList.Find(obj => obj.ThrowableTypeComponent ==
                                                                                                                (Throwable.ThrowableType)mWeaponDataContainerList[i].SubTypeObject).IconSprite;
                }
                else if (mWeaponDataContainerList[i].WeaponTypeComponent == HeroScript.WeaponType.Utility)
                {
                    mCollectableSlotContainerList[i].IconImage.sprite = _UtilityIconContainerList.Find(obj => obj.UtilityTypeComponent ==
                                                                                                                (UtilityItem.UtilityType)mWeaponDataContainerList[i].SubTypeObject).IconSprite;
                }

                mCollectableSlotContainerList[i].TextComponent.SetActive(true);
                // Shows the count reported by the last update event, not a count kept here.
                mCollectableSlotContainerList[i].TextComponent.GetComponentInChildren<Text>().text = (mWeaponDataContainerList[i].CollectCount).ToString();
            }
            else
            {
                mCollectableSlotContainerList[i].MainButtonobject.SetActive(false);
            }
        }
        UpdateWeaponButtonColor();
    }
    #endregion
    /// <summary>
    /// Called by the hero's throwable update event with the new count for a type. A count of 0
    /// drops that type's entry and requests Melee, even if the emptied item was not the one held. A
    /// positive count for a new type appends an entry and requests that throwable. For a known type
    /// it stores the count and requests it only if it is not already held.
    /// </summary>
    public void cbThrowableCollectEvenetReceiver(Throwable.ThrowableType throwableType_, int count_)
    {
        if (count_ == 0)
        {
            //Remove it from the weapon slot container
            RemoveItemFromWeponSlotContainer(HeroScript.WeaponType.Throwable, throwableType_);

            //Switch to Melee
            if (OnUmbrellaButtonClickedEvent != null)
                OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
        }
        else
        {
            //check if the item is already in the WeaponContainer list, if not add it else update the count
            if (!IsWeaponExistInContainer(HeroScript.WeaponType.Throwable, throwableType_))
            {
                mWeaponDataContainerList.Add(new WeaponDataContainer(HeroScript.WeaponType.Throwable, throwableType_, count_));


                if (OnUmbrellaButtonClickedEvent != null)
                    OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Throwable, throwableType_);
            }
            else
            {
                // The index lookup finds a valid entry here, because existence was just checked
                // with the same matching rule.
                mWeaponDataContainerList[GetWeponIndexInContainerList(HeroScript.WeaponType.Throwable, throwableType_)].CollectCount = count_;

                if (OnUmbrellaButtonClickedEvent != null)
                {
                    if (!IsWeaponAlreadySelected(HeroScript.WeaponType.Throwable, throwableType_))
                        OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Throwable, throwableType_);
                }
            }


        }
        // Runs on every path, so the slots match the list after a removal, an addition or a count
        // change.
        UpdateWeaponButton();
    }

    /// <summary>
    /// Utility counterpart of the throwable receiver, with the same add, update, remove and switch
    /// rules keyed by UtilityType.
    /// </summary>
    public void cbUtilityCollectEvenetReceiver(UtilityItem.UtilityType utilityType_, int count_)
    {
        if (count_ == 0)
        {
            //Remove it from the weapon slot container
            RemoveItemFromWeponSlotContainer(HeroScript.WeaponType.Utility, utilityType_);

            //Switch to Melee
            if (OnUmbrellaButtonClickedEvent != null)
                OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Melee, null);
        }
        else
        {
            //check if the item is already in the WeaponContainer list, if not add it else update the count
            if (!IsWeaponExistInContainer(HeroScript.WeaponType.Utility, utilityType_))
            {
                mWeaponDataContainerList.Add(new WeaponDataContainer(HeroScript.WeaponType.Utility, utilityType_, count_));
                if (OnUmbrellaButtonClickedEvent != null)
                    OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Utility, utilityType_);
            }
            else
            {
                // The same existence check precedes this lookup, so it finds a valid index.
                mWeaponDataContainerList[GetWeponIndexInContainerList(HeroScript.WeaponType.Utility, utilityType_)].CollectCount = count_;
                if (OnUmbrellaButtonClickedEvent != null)
                {
                    if (!IsWeaponAlreadySelected(HeroScript.WeaponType.Utility, utilityType_))
                        OnUmbrellaButtonClickedEvent(HeroScript.WeaponType.Utility, utilityType_);
                }

            }
        }
        UpdateWeaponButton();
    }

    /// <summary>
    /// Linear search matching both the weapon type and the unboxed subtype. Only Throwable and
    /// Utility are searched; any other type returns false.
    /// </summary>
    bool IsWeaponExistInContainer(HeroScript.WeaponType weaponType_, object subType_)
    {
        if (weaponType_ == HeroScript.WeaponType.Throwable)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((Throwable.ThrowableType)mWeaponDataContainerList[i].SubTypeObject == (Throwable.ThrowableType)subType_)
                    {
                        return true;
                    }
                }
            }
        }
        else if (weaponType_ == HeroScript.WeaponType.Utility)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((UtilityItem.UtilityType)mWeaponDataContainerList[i].SubTypeObject == (UtilityItem.UtilityType)subType_)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same matching as IsWeaponExistInContainer, but returns the first matching index, or -1 when
    /// nothing matches or the type is neither Throwable nor Utility.
    /// </summary>
    int GetWeponIndexInContainerList(HeroScript.WeaponType weaponType_, object subType_)
    {
        if (weaponType_ == HeroScript.WeaponType.Throwable)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((Throwable.ThrowableType)mWeaponDataContainerList[i].SubTypeObject == (Throwable.ThrowableType)subType_)
                    {
                        return i;
                    }
                }
            }
        }
        else if (weaponType_ == HeroScript.WeaponType.Utility)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((UtilityItem.UtilityType)mWeaponDataContainerList[i].SubTypeObject == (UtilityItem.UtilityType)subType_)
                    {
                        return i;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Removes entries whose type and unboxed subtype match. Later entries shift down one index,
    /// which moves their slot buttons left on the next refresh.
    /// </summary>
    void RemoveItemFromWeponSlotContainer(HeroScript.WeaponType weaponType_, object subType_)
    {
        if (weaponType_ == HeroScript.WeaponType.Throwable)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((Throwable.ThrowableType)mWeaponDataContainerList[i].SubTypeObject == (Throwable.ThrowableType)subType_)
                    {
                        mWeaponDataContainerList.RemoveAt(i);
                    }
                }
            }
        }
        else if (weaponType_ == HeroScript.WeaponType.Utility)
        {
            for (int i = 0; i < mWeaponDataContainerList.Count; ++i)
            {
                if (mWeaponDataContainerList[i].WeaponTypeComponent == weaponType_)
                {
                    if ((UtilityItem.UtilityType)mWeaponDataContainerList[i].SubTypeObject == (UtilityItem.UtilityType)subType_)
                    {
                        mWeaponDataContainerList.RemoveAt(i);
                    }
                }
            }
        }
    }

    void HandleWeaponButtonColor(HeroScript.WeaponType weaponType_)
    {
        HeroScript.WeaponType tempType = weaponType_;
        switch (tempType)
        {
            case HeroScript.WeaponType.Gun:
                break;
            case HeroScript.WeaponType.Melee:
                break;
            case HeroScript.WeaponType.Throwable:
                break;
        }
    }

}
