/*
 * Shows a power-up offer with one featured small pack and per-power counts for a larger pack.
 * Start and OnDestroy set and clear the static PopupManager.getPowerUpPopActive flag for as long
 * as this popup exists. SetSmallPack copies the chosen power's icon prefab into the mFakeSmall
 * container, stretches it to fill, and sets the pack name and info text. The count setters write
 * "x"-prefixed amounts into their labels.
 */
using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

public class GetMorePowerUpPopup : Popup
{
	[SerializeField] private Text _TextSmallPackName;
	[SerializeField] private Text _TextSmallPackInfo;
	
	[SerializeField] private Text _TextSmallPack;
	[SerializeField] private Text _TextPricision;
	[SerializeField] private Text _TextTarget;
	[SerializeField] private Text _TextSlowTime;
	[SerializeField] private Text _TextReload;

	[SerializeField] private Text _TextButtonSmallPack;
	[SerializeField] private Text _TextButtonBigPack;

	/// <summary>
	/// Indexed by power: 0 Pricision, 1 SlowTime, 2 Target, 3 Reload.
	/// </summary>
	[SerializeField] private GameObject[] _ImagePower;
	/// <summary>
	/// Parent that each instantiated icon is stretched to fill.
	/// </summary>
	[SerializeField] private GameObject mFakeSmall;

	private GameObject mSmall;

	public string SmallPackNameText
	{
		get { return _TextSmallPackName.text; }
		set { _TextSmallPackName.text = value; }
	}
	public string SmallPackInfoText
	{
		get { return _TextSmallPackInfo.text; }
		set { _TextSmallPackInfo.text = value; }
	}
	
	public string SmallPackText
	{
		get { return _TextSmallPack.text; }
		set { _TextSmallPack.text = value; }
	}

	public string PricisionText
	{
		get { return _TextPricision.text; }
		set { _TextPricision.text = value; }
	}
	
	public string TargetText
	{
		get { return _TextTarget.text; }
		set { _TextTarget.text = value; }
	}
	
	public string SlowTimeText
	{
		get { return _TextSlowTime.text; }
		set { _TextSlowTime.text = value; }
	}
	
	public string ReloadText
	{
		get { return _TextReload.text; }
		set { _TextReload.text = value; }
	}
	
	public string ButtonSmallPackText
	{
		get { return _TextButtonSmallPack.text; }
		set { _TextButtonSmallPack.text = value; }
	}
	
	public string ButtonBigPackText
	{
		get { return _TextButtonBigPack.text; }
		set { _TextButtonBigPack.text = value; }
	}

	
	
	// Start is called before the first frame update
	void Start()
	{
		// Raised when the popup starts and lowered in OnDestroy, so the flag is true only while an
		// instance is alive.
		PopupManager.getPowerUpPopActive = true;
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Any enum value other than the four handled leaves mSmall as it was, so the code below works
	/// on the previous icon, or on null if none was made yet.
	/// </summary>
	public void SetSmallPack(BonusPowerGiftPopup.EnumBonusGift imageName_)
	{
		GameObject tempImage;
		switch (imageName_)
		{
			case BonusPowerGiftPopup.EnumBonusGift.Pricision:
				mSmall = Instantiate(_ImagePower[0]);
				SmallPackNameText = "PRICISION PACK";
				SmallPackInfoText = "PRICISION PACK INFO";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.SlowTime:
				mSmall = Instantiate(_ImagePower[1]);
				SmallPackNameText = "SLOW TIME PACK";
				SmallPackInfoText = "SLOW TIME PACK INFO";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.Target:
				mSmall = Instantiate(_ImagePower[2]);
				SmallPackNameText = "TARGET PACK";
				SmallPackInfoText = "TARGET PACK INFO";
				break;
			case BonusPowerGiftPopup.EnumBonusGift.Reload:
				mSmall = Instantiate(_ImagePower[3]);
				SmallPackNameText = "RELOAD PACK";
				SmallPackInfoText = "RELOAD PACK INFO";
				break;
		}
		
		// Looks only at direct children; any child named "Count_Panel" is hidden so the icon shows
		// no count badge.
		foreach (Transform child in mSmall.gameObject.transform)
		{
			if(child.gameObject.name == "Count_Panel")
			{
				tempImage = child.gameObject;
        		tempImage.SetActive(false);
			}
        }
		// Passing false keeps local values rather than world position, so the anchor and offset
		// settings below are relative to mFakeSmall.
		mSmall.transform.SetParent(mFakeSmall.transform,false);

		// Anchors span 0–1 with zero offsets, so the icon fills the container exactly.
		mSmall.GetComponent<RectTransform>().anchorMin = new Vector2(0f,0f);
		mSmall.GetComponent<RectTransform>().anchorMax = new Vector2(1f,1f);
		mSmall.GetComponent<RectTransform>().offsetMin = new Vector2(0f,0f);
		mSmall.GetComponent<RectTransform>().offsetMax = new Vector2(0f,0f);
	}
	
	public void SmallPack(int smallPack_)
	{
		// Formats with an "x" prefix, e.g. 3 becomes "x3"; the four setters below do the same for
		// their labels.
		SmallPackText = "x"+(smallPack_.ToString());
	}
	
	public void Pricision(int bigPack_)
	{
		PricisionText = "x"+(bigPack_.ToString());
	}
	
	public void Target(int bigPack_)
	{
		TargetText = "x"+(bigPack_.ToString());
	}
	
	public void SlowTime(int bigPack_)
	{
		SlowTimeText = "x"+(bigPack_.ToString());
	}
	
	public void Reload(int bigPack_)
	{
		ReloadText = "x"+(bigPack_.ToString());
	}
	private void OnDestroy()
	{
		// Clears the flag raised in Start when the popup is destroyed.
		PopupManager.getPowerUpPopActive = false;
	}
}
