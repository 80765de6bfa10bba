using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the overall FTUE for the
/// character upgrade. 
/// There are 4 popups and 4 actions for 
/// the entire FTUE.
/// In the first action, the user shown sees to click on the character panel,
/// then the thumb has to be moved to the buy button,
/// then the confirm button has to be pressed,
/// then the equip button has to be pressed.
/// During each pop message, the user has to click on the 
/// correct item mentioned in order to proceed with the FTUE.
/// Its again a wrong item ,then the same popup is shown as long as
/// the right item has not been pressed.
/// </summary>
public class FTUECharacter : MonoBehaviour {
    #region PRIVATE_VARS
    /// <summary>
    /// DEFAULT is not a step of its own. Passed to Show or Hide, it acts on every listed object at
    /// once.
    /// </summary>
    public enum FTUECharcterObject
    {
        TIP_CLICK_CHARACTER,        // Tip for clicking character      
        TIP_CLICK_BUY,              // Tip for clicking on buy button
        TIP_CLICK_CONFIRM,          // Tip for clicking on confirm button
        TIP_CLICK_EQUIP,            // Tip for clicking on equip button
        DEFAULT                     // Tip for click anywhere 
    }

    /// <summary>
    /// Links a step type to its tip object. Every step type needs an entry with a non-null object.
    /// A missing type makes Find return null and the call throw. With duplicate types, only the
    /// first entry is used.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        FTUECharcterObject _FTUEcharacterObjectType;

        public FTUECharcterObject FTUEcharacterObjectType
        {
            get
            {
                return _FTUEcharacterObjectType;
            }

            set
            {
                _FTUEcharacterObjectType = value;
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
    /// Starts at 0. Steps 0 to 3 show tips, and any higher value matches no case, so the last tip
    /// stays up.
    /// </summary>
    int mTutorialActionCounter;
    #endregion
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This function is called when an action is 
    /// performed in the FTUE 
    /// </summary>
    public void OnActionComplete() //to be called from action points
    {
        // The counter is raised before UpdateFTUE, so each completed action shows the next step's
        // tip.
        mTutorialActionCounter++;
        UpdateFTUE();
    }
    /// <summary>
    /// Moves the FTUE straight to the equip step
    /// </summary>
    public void UpdateFTUEFromEquip()
    {
        // Skips the earlier steps. One more OnActionComplete after this makes the counter 4, which
        // changes nothing.
        mTutorialActionCounter = 3;
        UpdateFTUE();
    }

    /// <summary>
    /// Update is called when there has been an FTUE step completed 
    /// to update the FTUE to the current FTUE step
    /// </summary>
    public void UpdateFTUE()
    {
        // Every step hides all tips first, so only one tip is visible at a time.
        switch (mTutorialActionCounter)
        {
            case 0:
                HideFTUEObject(FTUECharacter.FTUECharcterObject.DEFAULT);
                ShowFTUEObject(FTUECharcterObject.TIP_CLICK_CHARACTER);
                break;

            case 1:
                HideFTUEObject(FTUECharacter.FTUECharcterObject.DEFAULT);
                ShowFTUEObject(FTUECharcterObject.TIP_CLICK_BUY);

            // Counters 1, 2 and 3 log Step 4, 5 and 6 under "FTUE <6>". Counter 0 logs nothing.
            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>",
                 new Dictionary<string, object>() { { "Step", 4 } });
            break;

            case 2:
                HideFTUEObject(FTUECharacter.FTUECharcterObject.DEFAULT);
                ShowFTUEObject(FTUECharcterObject.TIP_CLICK_CONFIRM);

            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>",
                 new Dictionary<string, object>() { { "Step", 5 } });
            break;

            case 3:
                HideFTUEObject(FTUECharacter.FTUECharcterObject.DEFAULT);
                ShowFTUEObject(FTUECharcterObject.TIP_CLICK_EQUIP);

            CommonAnalyticAdapter.Instance.LogEventWithParams("FTUE <6>",
                 new Dictionary<string, object>() { { "Step", 6 } });
            break;

        }
    }
    /// <summary>
    /// Shows the current FTUE object
    /// </summary>
    public void ShowFTUEObject(FTUECharcterObject ftueobjects_)
    {
        // With DEFAULT, every entry must have an object set, or SetActive throws.
        if (ftueobjects_ == FTUECharacter.FTUECharcterObject.DEFAULT)          
        {
            for (int i =0;i < _FTUEObjectContainerList.Count;i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEcharacterObjectType == ftueobjects_).FTUEObject.SetActive(true);
    }
    /// <summary>
    /// Hides the current FTUE object
    /// </summary>
    public void HideFTUEObject(FTUECharcterObject ftueobjects_)
    {
        if (ftueobjects_ == FTUECharacter.FTUECharcterObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEcharacterObjectType == ftueobjects_).FTUEObject.SetActive(false);
    }
}
