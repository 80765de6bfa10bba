/*
 * Popup that shows a bonus count and a matching bonus icon. The icon is a copy of one of the
 * serialized prefabs, picked by EnumBonusGift. SetBonusGift instantiates that copy and then has
 * SetTransform hide its Count_Panel child and stretch it over the mFakeBonus placeholder.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class BonusPowerGiftPopup : Popup
{
    [SerializeField]
    private Text _TextBonusGift = null;

    [SerializeField]
    private GameObject[] _ImageBonusGift = null;

    [SerializeField]
    private GameObject mFakeBonus = null;
    private GameObject mBonusGift;

    [SerializeField]
    public enum EnumBonusGift
    {
        Pricision,
        SlowTime,
        Target,
        Reload,
    }

    public string BonusGiftText
    {
        get
        {
            return _TextBonusGift.text;
        }
        set
        {
            _TextBonusGift.text = value;
        }
    }

    void Start()
    {        
    }

    void Update()
    {       
    }

    /// <summary>
    /// Formats the count with an x prefix, so 4 becomes "x4".
    /// </summary>
    public void BonusGift(int bonus_)
    {
        BonusGiftText = "x" + bonus_.ToString();
    }

    /// <summary>
    /// Enum order maps onto _ImageBonusGift slots 0 to 3, so the inspector array needs at least
    /// four entries in that order. A value outside the four cases instantiates nothing, and
    /// SetTransform works on whatever mBonusGift already holds.
    /// </summary>
    public void SetBonusGift(EnumBonusGift imageDynamic_)
    {

        switch (imageDynamic_)
        {
            case EnumBonusGift.Pricision:
                mBonusGift = Instantiate(_ImageBonusGift[0]);
                break;
            case EnumBonusGift.SlowTime:
                mBonusGift = Instantiate(_ImageBonusGift[1]);
                break;
            case EnumBonusGift.Target:
                mBonusGift = Instantiate(_ImageBonusGift[2]);
                break;
            case EnumBonusGift.Reload:
                mBonusGift = Instantiate(_ImageBonusGift[3]);
                break;
        }

        SetTransform();
    }

    /// <summary>
    /// Iterating a Transform visits only direct children, so a Count_Panel nested deeper stays
    /// visible.
    /// </summary>
    private void SetTransform()
    {
        foreach (Transform child in mBonusGift.gameObject.transform)
        {
            if (child.gameObject.name == "Count_Panel")
            {
                GameObject obj = child.gameObject;
                obj.SetActive(false);

            }
        }
        // Passing false keeps local values rather than world position, so the anchor and offset
        // settings below fill the placeholder exactly.
        mBonusGift.transform.SetParent(mFakeBonus.transform, false);
        mBonusGift.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        mBonusGift.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
        mBonusGift.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        mBonusGift.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }
}
