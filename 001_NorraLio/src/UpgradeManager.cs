/*
 * Singleton holding a serialized list of upgrade objects, each of whose children is one level.
 * EnableUpgrade shows a single upgrade and one of its levels, hiding the pair shown before.
 * EnableAllUpgrade sets the visible level of each of the first five upgrades from
 * CharUpgradeManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeManager : MonoBehaviour
{
    private static UpgradeManager sInstance;

    [SerializeField]
    private List<GameObject> _Upgrades;

    private GameObject mUpgrade;

    private GameObject mUpgradeLevel;

    public static UpgradeManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = GameObject.FindObjectOfType<UpgradeManager>();
            }
            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
        }
        else if (this != sInstance)
        {
            // A duplicate manager destroys its own GameObject, so the first one to wake remains
            // Instance.
            Destroy(gameObject);
        }
    }

    public List<GameObject> Upgrades
    {
        get
        {
            return _Upgrades;
        }
    }

    void Start()
    {

    }

    public void EnableUpgrade(int upgradeIndex_, int upgradeLevel_)
    {
        // Out-of-range input is ignored silently. With 3 upgrades, index 3 is rejected, and a
        // level must be below that upgrade's child count.
        if (upgradeIndex_ >= 0 && upgradeLevel_ >= 0 && upgradeIndex_ < _Upgrades.Count && upgradeLevel_ < _Upgrades[upgradeIndex_].transform.childCount)
        {
            // The previous pair is hidden first. If the same pair is requested again, it is simply
            // re-enabled below.
            if (mUpgrade != null)
                mUpgrade.SetActive(false);
            if (mUpgradeLevel != null)
                mUpgradeLevel.SetActive(false);

            mUpgrade = _Upgrades[upgradeIndex_];
            mUpgradeLevel = _Upgrades[upgradeIndex_].transform.GetChild(upgradeLevel_).gameObject;

            mUpgrade.SetActive(true);
            mUpgradeLevel.SetActive(true);
        }
    }


    public void EnableAllUpgrade(int currentRole_, int currentSubRole_)
    {
		// Uses a fixed count of five, so _Upgrades needs at least five entries.
		for (int i = 0; i < 5; i++) {
			// The level is read using CharDBManager.Instance's current role and sub-role.
			int upgradeLevel = CharUpgradeManager.Instance.getItemUpgradeLevel(CharDBManager.Instance.currentRole, CharDBManager.Instance.currentSubRole, i);
			for (int j = 0; j < _Upgrades [i].transform.childCount; j++) {
				// For level 2 with four children, child 2 is shown and children 0, 1 and 3 are
				// hidden. A level outside 0 to childCount−1 hides all of them. The upgrade object
				// itself is not activated here.
				if (j == upgradeLevel) {
					_Upgrades [i].transform.GetChild (j).gameObject.SetActive (true);
				} else {
					_Upgrades [i].transform.GetChild (j).gameObject.SetActive (false);
				}
			}
		}
    }
}
