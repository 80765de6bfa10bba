using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the FTUE popups during mission selection.
/// The different popup types are defined in the enumerator.
/// In each popup, the specific item needs to be pressed in order to proceed
/// to the next step.
/// </summary>
public class FTUEMissionSelection : MonoBehaviour 
{
    #region PRIVATE_VARS
    /// <summary>
    /// DEFAULT means every listed object when passed to Show or Hide.
    /// </summary>
    public enum FTUEMissionSelectionObject
    {
        TIP_TAP_AGENT,              // Tip for choosing agent
        TIP_TAP_COP,                // Tip for choosing the cop
        TIP_RIGHT_SIDE_PANEL,       // Tip for the right side panel
        TIP_PRESS_ACTION,           // Tip for pressing the action
        TIP_SWITCH_ROLE,            // Tip for pressing the role swticher
        DEFAULT                     // Tip for press anywhere
    }

    /// <summary>
    /// Every type that is shown or hidden needs an entry with a non-null object, or Find returns
    /// null and the call throws. With duplicate types, only the first entry is used.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        FTUEMissionSelectionObject _FTUEMissionSelectionObjectType;

        public FTUEMissionSelectionObject FTUEMissionSelectionObjectType
        {
            get
            {
                return _FTUEMissionSelectionObjectType;
            }

            set
            {
                _FTUEMissionSelectionObjectType = value;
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
    /// Here the counter only goes up. Tips change only through direct calls to ShowFTUEObject and
    /// HideFTUEObject.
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
    public void OnActionComplete()//to be called from action points
    {
        mTutorialActionCounter ++;
    }

    /// <summary>
    /// Shows the current FTUE object
    /// </summary>
    public void ShowFTUEObject(FTUEMissionSelectionObject ftueobjects_)
    {
        // DEFAULT toggles all entries. Any other value toggles only the first entry with that
        // type.
        if (ftueobjects_ == FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEMissionSelectionObjectType == ftueobjects_).FTUEObject.SetActive(true);
    }
    /// <summary>
    /// Hides the current FTUE object
    /// </summary>
    public void HideFTUEObject(FTUEMissionSelectionObject ftueobjects_)
    {
        // Any entry with a null object makes the DEFAULT loop throw part way, leaving the earlier
        // objects already hidden.
        if (ftueobjects_ == FTUEMissionSelection.FTUEMissionSelectionObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUEMissionSelectionObjectType == ftueobjects_).FTUEObject.SetActive(false);
    }
}
