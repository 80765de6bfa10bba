/*
 * Popup whose DimondGift call writes a bonus count into its serialized Text, formatted with an x
 * prefix.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class BonusDimondGiftPopup : Popup
{
    [SerializeField]
    private Text _TextDimondGift = null;

    public string DimondGiftText
    {
        get
        {
            return _TextDimondGift.text;
        }
        set
        {
            _TextDimondGift.text = value;
        }
    }

    void Start()
    {    
    }

    void Update()
    {      
    }

    /// <summary>
    /// Overwrites the label, so a bonus of 3 shows "x3".
    /// </summary>
    public void DimondGift(int bonus_)
    {
        DimondGiftText = "x" + bonus_.ToString();
    }
}
