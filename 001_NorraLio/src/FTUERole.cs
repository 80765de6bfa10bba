using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class handles the FTUE popup related to the
/// chara cter role switch. The flow of the popups, as
/// as follows: First, the FTUE popup shows the tip to
/// switch between the characters using the character role
/// switch.
/// Next, points are shown to the user, explaining about the
/// distractions button.
/// With this, the FTUE ends.
/// </summary>
public class FTUERole : MonoBehaviour 
{

    #region PRIVATE_VARS
    /// <summary>
    /// Two steps in order: role switch, then distractions. DEFAULT means every listed object when
    /// passed to Show or Hide.
    /// </summary>
    public enum FTUERoleObject
    {
        TIP_CLICK_ROLE,             // Tip for clicking the role   
        TIP_CLICK_MORE,             // Tip for clicking the distractions
        DEFAULT                     // Tip for  anywhere
    }

    /// <summary>
    /// Each step type needs an entry with a non-null object, or Find returns null and the call
    /// throws.
    /// </summary>
    [System.Serializable]
    public class FTUEObjectContainer
    {
        [SerializeField]
        FTUERoleObject _FTUERoleObjectType;

        public FTUERoleObject FTUERoleObjectType
        {
            get
            {
                return _FTUERoleObjectType;
            }

            set
            {
                _FTUERoleObjectType = value;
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
    /// Starts at 0. Only 0 and 1 show tips, so further actions leave the distractions tip up.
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
        // The counter is raised before UpdateFTUE, so the call shows the next step's tip.
        mTutorialActionCounter++;
        UpdateFTUE();
    }

    /// <summary>
    /// Update is called when there has been an FTUE step completed 
    /// to update the FTUE to the current FTUE step
    /// </summary>
    public void UpdateFTUE()
    {
        // Every step hides all tips before showing its own, so only one is visible. This flow
        // sends no analytics.
        switch (mTutorialActionCounter)
        {
            case 0:
                HideFTUEObject(FTUERole.FTUERoleObject.DEFAULT);
                ShowFTUEObject(FTUERole.FTUERoleObject.TIP_CLICK_ROLE);
                break;

            case 1:
                HideFTUEObject(FTUERole.FTUERoleObject.DEFAULT);
                ShowFTUEObject(FTUERole.FTUERoleObject.TIP_CLICK_MORE);
                break;
        }
    }
    /// <summary>
    /// Shows the current FTUE object
    /// </summary>
    public void ShowFTUEObject(FTUERoleObject ftueobjects_)
    {
        // DEFAULT toggles all entries. Any other value toggles only the first entry with that
        // type.
        if (ftueobjects_ == FTUERole.FTUERoleObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(true);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUERoleObjectType == ftueobjects_).FTUEObject.SetActive(true);
    }
    /// <summary>
    /// Hides the current FTUE object
    /// </summary>
    public void HideFTUEObject(FTUERoleObject ftueobjects_)
    {
        if (ftueobjects_ == FTUERole.FTUERoleObject.DEFAULT)
        {
            for (int i = 0; i < _FTUEObjectContainerList.Count; i++)
            {
                _FTUEObjectContainerList[i].FTUEObject.SetActive(false);
            }
        }
        else
            _FTUEObjectContainerList.Find(obj => obj.FTUERoleObjectType == ftueobjects_).FTUEObject.SetActive(false);
    }
}
