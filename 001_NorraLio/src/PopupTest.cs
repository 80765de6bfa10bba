/*
 * Opens a question popup on Start through PopupManager, sets its reward to 50 and routes its
 * button choices to Result. Result2 and Result3 form a chain: option 1 in Result2 opens a
 * two-button generic popup whose choices arrive in Result3. Each handler hides the current popup
 * for some options and does nothing for -1.
 */
using NorraLio.Popup;
using UnityEngine;

public class PopupTest : MonoBehaviour
{
    void Start()
    {
        // The "as" cast gives null if the shown popup is not a QuestionPopup, and the next line
        // would then throw.
        QuestionPopup popup2 = PopupManager.Instance.ShowPopup("PfQuestionPopup", Result, false) as QuestionPopup;
        popup2.Reward(50);
    }
    void Update()
    {
    }
    /// <summary>
    /// Options 2 and 3 hide the popup, while -1 and 1 fall into empty branches.
    /// </summary>
    public void Result(int pOption)
    {
        if (pOption == -1)
        {
        }
        else if (pOption == 1)
        {
        }
        else if (pOption == 2)
        {
            PopupManager.Instance.HidePopup();
        }
        else if (pOption == 3)
        {
            PopupManager.Instance.HidePopup();
        }
    }
    public void Result2(int pOption)
    {
        if (pOption == -1)
        {
        }
        else if (pOption == 1)
        {        
             GenericPopup popup4 = PopupManager.Instance.ShowPopup("PopupBtn2", Result3, true) as GenericPopup;
            popup4.TitleText = "Title";
            popup4.BodyText = "Hi \nDo You Want To Quit ?";
            popup4.BtnText1 = "OK";
            popup4.BtnText2 = "RETRY";
        }
        else if (pOption == 2)
        {
            PopupManager.Instance.HidePopup();
        }
       
    }
    public void Result3(int pOption)
    {
        if (pOption == -1)
        {
        }
        else if (pOption == 1)
        {
            PopupManager.Instance.HidePopup();

        }
        else if (pOption == 2)
        {
            PopupManager.Instance.HidePopup();
        }
    }
    public void Result4(int pOption)
    {
        if (pOption == -1)
        {
        }
        else if (pOption == 1)
        {
            PopupManager.Instance.HidePopup();
        }
    }
   
}
