/*
 * Shows a collected power-up gift: an "x"-prefixed amount, the power's name and a one-line
 * description, and its icon. SetBonusGift picks the icon prefab and texts by enum, then
 * SetTransform hides the icon's count badge and stretches it over mFakeGift.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;


public class GiftPowerCollectedPopup : Popup
{
	[SerializeField] private Text _TextGift;
	[SerializeField] private Text _TextGiftName;
	[SerializeField] private Text _TextGiftInfo;
	/// <summary>
	/// Indexed by power: 0 Pricision, 1 SlowTime, 2 Target, 3 Reload.
	/// </summary>
	[SerializeField] private GameObject[] _ImageGift;
	[SerializeField] private GameObject mFakeGift;

	private GameObject mGift;

	public string GiftText
	{
		get { return _TextGift.text; }
		set { _TextGift.text = value; }
	}
	
	public string GiftNameText
	{
		get { return _TextGiftName.text; }
		set { _TextGiftName.text = value; }
	}
	
	public string GiftInfoText
	{
		get { return _TextGiftInfo.text; }
		set { _TextGiftInfo.text = value; }
	}

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public void Gift(int bonus_)
	{
		GiftText = "x"+(bonus_.ToString());
	}
	
	/// <summary>
	/// Values other than the four handled set no text and leave mGift unchanged before SetTransform
	/// runs on it.
	/// </summary>
	public void SetBonusGift(BonusPowerGiftPopup.EnumBonusGift imageDynamic_)
	{

		switch (imageDynamic_)
		{
			case BonusPowerGiftPopup.EnumBonusGift.Pricision:
				mGift = Instantiate(_ImageGift[0]);
				GiftNameText = "PRICISION";
				GiftInfoText = "Makes headshot easier";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.SlowTime:
				mGift = Instantiate(_ImageGift[1]);
				GiftNameText = "SLOW TIME";
				GiftInfoText = "Slows down the time";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.Target:
				mGift = Instantiate(_ImageGift[2]);
				GiftNameText = "TARGET";
				GiftInfoText = "Reveals all targets";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.Reload:
				mGift = Instantiate(_ImageGift[3]);
				GiftNameText = "RELOAD";
				GiftInfoText = "Reloads gun automatically";
				break;
		}
		
		SetTransform();
	}

	/// <summary>
	/// Relies on mGift set by SetBonusGift. It hides any direct child named "Count_Panel", parents
	/// the icon under mFakeGift keeping local values, and then sets anchors 0–1 with zero offsets
	/// so it fills that container.
	/// </summary>
	private void SetTransform()
	{
		GameObject tempImage;

		foreach (Transform child in mGift.gameObject.transform)
		{
			if(child.gameObject.name == "Count_Panel")
			{
				tempImage = child.gameObject;
				tempImage.SetActive(false);
			}
		}
		mGift.transform.SetParent(mFakeGift.transform,false);
		mGift.GetComponent<RectTransform>().anchorMin = new Vector2(0f,0f);
		mGift.GetComponent<RectTransform>().anchorMax = new Vector2(1f,1f);
		mGift.GetComponent<RectTransform>().offsetMin = new Vector2(0f,0f);
		mGift.GetComponent<RectTransform>().offsetMax = new Vector2(0f,0f);
	}
}
