using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class GiftDimondCollectedPopup : Popup
{
	[SerializeField] private Text _TextGift;
	
	public string GiftText
	{
		get { return _TextGift.text; }
		set { _TextGift.text = value; }
	}

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	/// <summary>
	/// Shows the amount with an "x" prefix, for example 10 becomes "x10".
	/// </summary>
	public void Gift(int bonus_)
	{
		GiftText = "x"+(bonus_.ToString());
	}
}
