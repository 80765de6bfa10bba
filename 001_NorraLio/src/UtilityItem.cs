/*
 * A clickable pickup that records itself in the hero's utility dictionary under its type and then
 * turns itself off.
 */
using UnityEngine;

public class UtilityItem : Collectables
{
    #region member variables
    [SerializeField]
    private UtilityType _Type;

    public UtilityType Type
    {
        get { return _Type; }
    }

	public enum UtilityType
	{
		Key,
		None,
	}
    #endregion

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void OnMouseDown()
    {        
        // The first item of a type creates the entry; later items of that type call Add on the
        // existing one.
        if (!Hero.UtilityWeaponDict.ContainsKey(_Type))
        {
            Hero.UtilityWeaponDict.Add(_Type, new HeroScript.WeaponUtility(gameObject, _Type));
        }

        Hero.UtilityWeaponDict[_Type].Add();
        enabled = false;
        // Turning off the collider stops further clicks from reaching the item.
        GetComponent<BoxCollider>().enabled = false;
        gameObject.SetActive(false);
    }
}
