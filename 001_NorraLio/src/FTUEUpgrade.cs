using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the overall FTUE for the
/// In game upgrade. 
/// There are 3 popups and 3 actions for 
/// the entire FTUE.
/// In the first action, the user shown sees to click on the icon,
/// then the thumb has to be moved to the buy button,
/// then the confirm button has to be pressed.
/// During each pop message, the user has to click on the 
/// correct item mentioned in order to proceed with the FTUE.
/// Its again a wrong item ,then the same popup is shown as long as
/// the right item has not been pressed.
/// </summary>
public class FTUEUpgrade : MonoBehaviour 
{
    #region PRIVATE_VARS
    /// <summary>
    /// Three steps in order: upgrade icon, buy, confirm. DEFAULT means every listed object when
    /// passed to Show or Hide.
    /// </summary>
    public enum FTUEUpgradeObject
    {
        TIP_CLICK_UPGRADE,              // Tip for clicking on upgrade
        TIP_CLICK_BUY,                  // Tip for clicking on buy button
        TIP_CLICK_CONFIRM,              // Tip for clicking on confirm button
        DEFAULT                         // Tip for press anywhere
    }

    /// <summary>
    /// Each step type needs an entry with a non-null object. A missing type makes Find return null
    /// and the call throw. With duplicate types, only the first entry is used.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        FTUEUpgradeObject _FTUEUpgradeObjectType;

        public FTUEUpgradeObject FTUEUpgradeObjectType
        {
            get
            {
                return _FTUEUpgradeObjectType;
            }

            set
            {
                _FTUEUpgradeObjectType = value;
            }
        }

        [SerializeField]
        GameObject _FTUEObject;

        public GameObject FTUEObject
        {
            get
            {
                return _FTUEObject;
            }

            set
            {
                _FTUEObject = value;
            }
        }
    }

    [SerializeField]
    List<FTUEObjectContainer> _FTUEObjectContainerList = new List<FTUEObjectContainer>(); 

    /// <summary>
    /// Starts at 0. Steps 0 to 2 show tips, and any higher value matches no case, so the confirm
    /// tip stays up.
    /// </summary>
    int mTutorialActionCounter;
    #endregion
    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This function is called when an action is 
    /// performed in the FTUE 
    /// </summary>
    public void OnActionComplete()//to be called from action points
    {
        // The counter is raised before UpdateFTUE, so each completed action moves to the next tip.
        mTutorialActionCounter ++;
        UpdateFTUE();
    }

    /// <summary>
    /// Update is called when there has been an FTUE step completed 
    /// to update the FTUE to the current FTUE step
    /// </summary>
    public void UpdateFTUE()
    {
        // Every step hides all tips before showing its own, so only one tip is visible at a time.
        switch (mTutorialActionCounter)
        {
            case 0:
                HideFTUEObject(FTUEUpgrade.FTUEUpgradeObject.DEFAULT);
                ShowFTUEObject(FTUEUpgradeObject.TIP_CLICK_UPGRADE);
                break;

            case 1:
                HideFTUEObject(FTUEUpgrade.FTUEUpgradeObject.DEFAULT);
                ShowFTUEObject(FTUEUpgradeObject.TIP_CLICK_BUY);

            // Counters 1 and 2 log Step 1 and 2 under "FTUE <3>". The first tip, at counter 0,
            // logs nothing.
            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <3>",
                 new Dictionary<string, object>() { { "Step", 1 } });
            break;

            case 2:
                HideFTUEObject(FTUEUpgrade.FTUEUpgradeObject.DEFAULT);
                ShowFTUEObject(FTUEUpgradeObject.TIP_CLICK_CONFIRM);

            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <3>",
                 new Dictionary<string, object>() { { "Step", 2 } });
            break;
        }
    }

    /// <summary>
    /// Shows the current FTUE object
    /// </summary>
    public void ShowFTUEObject(FTUEUpgradeObject ftueobjects_)
    {
        // With DEFAULT, every entry must have an object set, or SetActive throws part way through
        // the loop.
        if (ftueobjects_ == FTUEUpgrade.FTUEUpgradeObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEUpgradeObjectType == ftueobjects_).FTUEObject.SetActive(true);
    }

    /// <summary>
    /// Hides the current FTUE object
    /// </summary>
    public void HideFTUEObject(FTUEUpgradeObject ftueobjects_)
    {
        if (ftueobjects_ == FTUEUpgrade.FTUEUpgradeObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEUpgradeObjectType == ftueobjects_).FTUEObject.SetActive(false);
    }
}
