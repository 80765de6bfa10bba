/*
 * Displays a level-up popup. Three serialized Text labels are exposed as string properties, and
 * the Dimond, Energy and Level methods turn an integer into the matching label. Callers pass raw
 * numbers and the methods supply the wording, so Level(7) shows "You are now Level 7".
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpPopup : NorraLio.Popup.Popup
{
    [SerializeField]
    private Text _TextLevel;
    public string LevelText {
        get {
            return _TextLevel.text;
        }
        set {
            _TextLevel.text = value;
        }
    }

    [SerializeField]
    private Text _TextDimond;
    public string DimondText
    {
        get
        {
            return _TextDimond.text;
        }
        set
        {
            _TextDimond.text = value;
        }
    }

    [SerializeField]
    private Text _TextEnergy;
    public string EnergyText
    {
        get
        {
            return _TextEnergy.text;
        }
        set
        {
            _TextEnergy.text = value;
        }
    }

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void Dimond(int dimond_)
    {
        DimondText = dimond_.ToString();
    }
    public void Energy(int energy_)
    {
        // An energy of -1 shows the word FULL instead of a number. Any other value, including 0 or
        // another negative, is printed as it is.
        if (energy_ == -1)
        {
            EnergyText= "FULL";
        }
        else
        {
            EnergyText = energy_.ToString();
        }
    }
    public void Level(int level_)
    {
        LevelText = "You are now Level " + level_.ToString();
    }
}
