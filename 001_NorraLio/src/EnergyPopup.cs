using NorraLio.Popup;
using UnityEngine;
using UnityEngine.UI;

public class EnergyPopup : Popup
{
	[SerializeField] private Text _TextDimond;
	[SerializeField] private Text _TextEnergy;

	public string DimondText
	{
		get { return _TextDimond.text; }
		set { _TextDimond.text = value; }
	}
	
	public string EnergyText
	{
		get { return _TextEnergy.text; }
		set { _TextEnergy.text = value; }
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
	/// Plain digits, for example 30 becomes "30".
	/// </summary>
	public void Dimond(int dimond_)
	{
		DimondText = dimond_.ToString();
	}
	
	/// <summary>
	/// No space is inserted, so 20 becomes "20Energy".
	/// </summary>
	public void Energy(int energy_)
	{
		EnergyText = energy_.ToString() + "Energy";
	}
}
