/*
 * Confirmation popup that shows a power label, a currency amount and a currency icon. The icon is
 * instantiated from one of two prefabs chosen by EnumCurrency and stretched to fill the
 * mFakeCurrency placeholder. During the first-time flow, opening it from the Upgrade or RoleScreen
 * state locks the cancel button and outside dismissal, so the player must confirm.
 */
using NorraLio.GameStateMachine;
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmActionPopup : Popup
{
    [SerializeField]
    private Text _TextPower = null;

    [SerializeField]
    private Text _TextCurrency = null;

    [SerializeField]
    private GameObject[] _ImageCurrency = null;

    [SerializeField]
    private GameObject mFakeCurrency = null;

    private GameObject mCurrency;

    [SerializeField]
    private Button _CancelButton = null;

    [SerializeField]
    public enum EnumCurrency
    {
        Coin,
        Dimond
    }

    public string PowerText
    {
        get
        {
            return _TextPower.text;
        }
        set
        {
            _TextPower.text = value;
        }
    }

    public string CurrencyText
    {
        get
        {
            return _TextCurrency.text;
        }
        set
        {
            _TextCurrency.text = value;
        }
    }

    /// <summary>
    /// Checks the state once at Start, so a state change while the popup stays open does not unlock
    /// cancelling. In any other state or outside the first-time flow, the cancel button and
    /// dismissal keep their prefab defaults.
    /// </summary>
    void Start()
    {
        if (ChapterDBManager.Instance.ISFTUE() && StateController.Instance.CurrentState == UIScreenState.Upgrade)
        {
            _CancelButton.interactable = false;
            CanDismmisFromOutSide = false;
        }

        if (ChapterDBManager.Instance.ISFTUE() && StateController.Instance.CurrentState == UIScreenState.RoleScreen)
        {
            _CancelButton.interactable = false;
            CanDismmisFromOutSide = false;
        }
    }

    void Update()
    {     
    }

    /// <summary>
    /// Unlike the bonus popups, no prefix is added, so 250 shows "250".
    /// </summary>
    public void CurrencyNo(int currency_)
    {
        CurrencyText = currency_.ToString();
    }

    /// <summary>
    /// Coin uses _ImageCurrency slot 0 and Dimond uses slot 1. Each call instantiates a fresh copy
    /// and replaces the mCurrency reference.
    /// </summary>
    public void SetCurrency(EnumCurrency imageCurrency_)
    {

        switch (imageCurrency_)
        {
            case EnumCurrency.Coin:
                mCurrency = Instantiate(_ImageCurrency[0]);
                break;
            case EnumCurrency.Dimond:
                mCurrency = Instantiate(_ImageCurrency[1]);
                break;
        }

        SetTransform();
    }

    /// <summary>
    /// Reparents without keeping world position, then sets anchors to 0,0 and 1,1 with zero offsets
    /// so the icon covers the placeholder's full rect.
    /// </summary>
    private void SetTransform()
    {
        mCurrency.transform.SetParent(mFakeCurrency.transform, false);
        mCurrency.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
        mCurrency.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1);
        mCurrency.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        mCurrency.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
    }
}
