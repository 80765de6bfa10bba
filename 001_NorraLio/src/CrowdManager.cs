/*
 * Scene-wide singleton that stores costume data for crowd characters: torso, pant and shoe colour
 * lists, hat and beard objects, and hairstyle, beard, spectacle and jacket lists from
 * CostumeConfig. Each item is reachable both as a public field and as a property over that same
 * field, so writes through either are seen by both. Instance finds the object lazily, and Awake
 * destroys any later copy.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrowdManager : MonoBehaviour
{
    private static CrowdManager sInstance;

    [HideInInspector]
    public List<Color> torsoColors;
    [HideInInspector]
    public List<Color> pantColors;
    [HideInInspector]
    public List<Color> shoeColors;

    [HideInInspector]
    public GameObject hat;
    [HideInInspector]
    public List<CostumeConfig.Hairstyle> hairstyles;
    [HideInInspector]
    public List<CostumeConfig.Beard> beards;
    [HideInInspector]
    public List<CostumeConfig.Spectacle> spectacles;
    [HideInInspector]
    public List<CostumeConfig.Jacket> jackets;

    [HideInInspector]
    public GameObject beard;

    /// <summary>
    /// Falls back to FindObjectOfType when Awake has not set sInstance yet, for example when
    /// another script's Awake asks first. It returns null if no CrowdManager exists in the scene.
    /// </summary>
    public static CrowdManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<CrowdManager>();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// The first instance to wake keeps the slot. A duplicate destroys its whole GameObject, which
    /// removes every other component on it as well.
    /// </summary>
    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
        }
        else if (this != sInstance)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The getters return the stored List reference itself, so a caller that edits the list changes
    /// the manager's data directly.
    /// </summary>
    [HideInInspector]
    public List<Color> TorsoColors
    {
        get
        {
            return torsoColors;
        }
        set
        {
            torsoColors = value;
        }
    }

    [HideInInspector]
    public List<Color> PantColors
    {
        get
        {
            return pantColors;
        }
        set
        {
            pantColors = value;
        }
    }

    [HideInInspector]
    public List<Color> ShoeColors
    {
        get
        {
            return shoeColors;
        }
        set
        {
            shoeColors = value;
        }
    }

    [HideInInspector]
    public GameObject Hat
    {
        get
        {
            return hat;
        }
        set
        {
            hat = value;
        }
    }

    [HideInInspector]
    public GameObject Beard
    {
        get
        {
            return beard;
        }
        set
        {
            beard = value;
        }
    }

    [HideInInspector]
    public List<CostumeConfig.Hairstyle> Hairstyles
    {
        get
        {
            return hairstyles;
        }
        set
        {
            hairstyles = value;
        }
    }

    [HideInInspector]
    public List<CostumeConfig.Beard> Beards
    {
        get
        {
            return beards;
        }
        set
        {
            beards = value;
        }
    }

    [HideInInspector]
    public List<CostumeConfig.Spectacle> Spectacles
    {
        get
        {
            return spectacles;
        }
        set
        {
            spectacles = value;
        }
    }

    [HideInInspector]
    public List<CostumeConfig.Jacket> Jackets
    {
        get
        {
            return jackets;
        }
        set
        {
            jackets = value;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
